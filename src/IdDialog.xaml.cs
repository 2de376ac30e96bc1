/*
 * Shows one grid row per entry plus a final "all" row, each with a checkbox, and turns the checked
 * rows into a date range. Clicks keep the checked boxes contiguous, and the "all" box cannot stay
 * checked together with entry boxes. GetTimes returns the dates of the first and last checked
 * rows, or the full range when "all" or nothing is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using SPICE3LogViewer.Properties;
using MahApps.Metro.Controls;

namespace SPICE3LogViewer;
/// <summary>
/// IdDialog.xaml에 대한 상호 작용 논리
/// </summary>
public partial class IdDialog : MetroWindow
{
    private List<CheckBox> _checkBoxes = new ();
    private DateTime _min;
    private DateTime _max;
    public IdDialog(List<(int Id, DateTime Date, int Size, bool Deleted)> entries, DateTime? startTime, DateTime? endTime)
    {
        InitializeComponent();

        // Runs Count + 1 times; the extra pass builds the "all" row with a null date and empty id
        // and deleted cells.
        for (int i = 0; i <= entries.Count; i++)
        {
            var (id, date, size, deleted) = (i < entries.Count)
                ? (entries[i].Id.ToString(), entries[i].Date, entries[i].Size.ToString(), entries[i].Deleted.ToString())
                : ("", default(DateTime?), "all", "");
            grdMain.RowDefinitions.Add(new () { Height = GridLength.Auto });
            var cbRow = new CheckBox()
            {
                Tag = date,
                IsChecked = i < entries.Count && date >= startTime && date <= endTime
            };
            cbRow.Click += CheckboxClick;
            Grid.SetColumn(cbRow, 0);
            Grid.SetRow(cbRow, i + 2);
            grdMain.Children.Add(cbRow);
            _checkBoxes.Add(cbRow);

            var sizeLabel = new Label()
            {
                Content = size,
            };
            Grid.SetColumn(sizeLabel, 1);
            Grid.SetRow(sizeLabel, i + 2);
            grdMain.Children.Add(sizeLabel);

            var dateLabel = new Label()
            {
                Content = date,
            };
            Grid.SetColumn(dateLabel, 2);
            Grid.SetRow(dateLabel, i + 2);
            grdMain.Children.Add(dateLabel);

            var idLabel = new Label()
            {
                Content = id,
            };
            Grid.SetColumn(idLabel, 3);
            Grid.SetRow(idLabel, i + 2);
            grdMain.Children.Add(idLabel);

            var deletedLabel = new Label()
            {
                Content = deleted,
            };
            Grid.SetColumn(deletedLabel, 4);
            Grid.SetRow(deletedLabel, i + 2);
            grdMain.Children.Add(deletedLabel);
        }
        // Needs a non-empty list; the first and last entries' dates become the full range.
        _min = entries[0].Date;
        _max = entries[entries.Count - 1].Date;
    }

    private void CheckboxClick(object sender, RoutedEventArgs e)
    {
        // Leaving nothing checked is allowed; returning here also keeps First/Last below from
        // throwing.
        if (!_checkBoxes.Any(x => x.IsChecked == true))
        {
            return;
        }
        if (((CheckBox)sender).IsChecked == true)
        {
            // Checking "all" clears every entry box; checking an entry box clears "all".
            if (_checkBoxes.Last() == sender)
            {
                for (int i = 0; i < _checkBoxes.Count - 1; i++)
                {
                    _checkBoxes[i].IsChecked = false;
                }
            }
            else
            {
                _checkBoxes.Last().IsChecked = false;
            }
        }
        // Fills gaps: with rows 1 and 4 checked, rows 2 and 3 become checked. Unchecking row 2
        // gets undone, so only the ends of the range can be unchecked.
        var beginIndex = _checkBoxes.IndexOf(_checkBoxes.First(x => x.IsChecked == true));
        var endIndex = _checkBoxes.IndexOf(_checkBoxes.Last(x => x.IsChecked == true));
        for (int i = beginIndex + 1; i < endIndex; i++)
        {
            _checkBoxes[i].IsChecked = true;
        }
    }

    public (DateTime, DateTime) GetTimes()
    {
        if(_checkBoxes.Last().IsChecked == true || _checkBoxes.All(x => x.IsChecked != true))
        {
            return (_min, _max);
        }
        // Tag holds the boxed row date; the "all" row is unchecked here, so it is never picked.
        var min = (DateTime)_checkBoxes.First(x => x.IsChecked == true).Tag;
        var max = (DateTime)_checkBoxes.Last(x => x.IsChecked == true).Tag;
        return (min, max);
    }

    private void btOk_Click(object sender, RoutedEventArgs e)
    {
        // Lets the ShowDialog caller tell OK from other ways of closing.
        DialogResult = true;
        Close();
    }
}
