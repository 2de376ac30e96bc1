using System;
using System.IO;
using System.Linq;
using System.Windows;
using MahApps.Metro.Controls;
using Microsoft.Win32;
using NLog;

namespace SPICE3LogViewer;
/// <summary>Interaction logic for MainWindow.xaml</summary>
public partial class MainWindow : MetroWindow
{
    public Logger Logger { get; } = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// The span shown in the grid; null until a first import, so the IdDialog pre-checks nothing.
    /// </summary>
    private DateTime? _startTime;
    private DateTime? _endTime;

    public MainWindow()
    {
        InitializeComponent();
    }

    public void ImportFile(string fileName)
    {
        var entries = LogConverter.ReadLog(fileName);
        // IdDialog takes the first and last objects as the full span, so it needs at least one.
        if (entries.Count == 0)
        {
            throw new InvalidDataException($"The log {fileName} holds no object.");
        }
        // No Owner: App imports a file named at start before this window is shown.
        var dialog = new IdDialog(entries.Select(x => (x.Id, x.Time, x.Size, x.Deleted)).ToList(), _startTime, _endTime);
        if (dialog.ShowDialog() != true)
        {
            return;
        }
        (_startTime, _endTime) = dialog.GetTimes();
        dgObjects.ItemsSource = entries.Where(x => x.Time >= _startTime && x.Time <= _endTime).ToList();
        Title = Path.GetFileName(fileName);
    }

    private void miImport_Click(object sender, RoutedEventArgs e)
    {
        var dialog = new OpenFileDialog();
        if (dialog.ShowDialog(this) == true)
        {
            ImportFile(dialog.FileName);
        }
    }

    private void miAbout_Click(object sender, RoutedEventArgs e)
    {
        new AboutDialog().ShowDialog();
    }
}
