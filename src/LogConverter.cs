using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SPICE3LogViewer;

/// <summary>
/// Reads the robot's object log, and draws it into a PNG image in command-line mode.
/// </summary>
public class LogConverter
{
    /// <summary>
    /// Reads one object a line, in file order, from lines of the form id;time;x;y;size;deleted.
    /// A malformed line throws its parse's own exception.
    /// </summary>
    public static List<LogEntry> ReadLog(string fileName)
    {
        return File.ReadLines(fileName).Select(line =>
        {
            var fields = line.Split(';');
            // The robot writes numbers and dates the same way on every machine, so the reader's
            // culture must not change how they parse; Float refuses a decimal comma, which the
            // default style would read as a thousands separator.
            return new LogEntry(
                int.Parse(fields[0], CultureInfo.InvariantCulture),
                DateTime.Parse(fields[1], CultureInfo.InvariantCulture),
                double.Parse(fields[2], NumberStyles.Float, CultureInfo.InvariantCulture),
                double.Parse(fields[3], NumberStyles.Float, CultureInfo.InvariantCulture),
                int.Parse(fields[4], CultureInfo.InvariantCulture),
                bool.Parse(fields[5]));
        }).ToList();
    }

    /// <summary>
    /// Draws the kept objects of a log span as black circles on white, and saves them as a PNG.
    /// args: logName imgName fieldSize[µm] imgSize [center] [startObject] [objectCount] [openImage]
    /// </summary>
    public void ConvertLog(string[] args)
    {
        var entries = ReadLog(args[0]);
        var fieldSize = double.Parse(args[2], CultureInfo.InvariantCulture);
        var imgSize = int.Parse(args[3], CultureInfo.InvariantCulture);
        var center = args.Length > 4 && bool.Parse(args[4]);
        var startObject = args.Length > 5 ? int.Parse(args[5], CultureInfo.InvariantCulture) : 0;
        var objectCount = args.Length > 6 ? int.Parse(args[6], CultureInfo.InvariantCulture) : entries.Count;
        var openImage = args.Length > 7 && bool.Parse(args[7]);

        var scale = imgSize / fieldSize;
        // Centering moves (0,0) µm from the top-left corner into the middle of the image.
        var origin = center ? imgSize / 2.0 : 0;
        var visual = new DrawingVisual();
        using (var context = visual.RenderOpen())
        {
            context.DrawRectangle(Brushes.White, null, new Rect(0, 0, imgSize, imgSize));
            foreach (var entry in entries.Skip(startObject).Take(objectCount).Where(x => !x.Deleted))
            {
                var radius = entry.Size * scale / 2;
                context.DrawEllipse(Brushes.Black, null, new Point(origin + entry.X * scale, origin + entry.Y * scale), radius, radius);
            }
        }
        var bitmap = new RenderTargetBitmap(imgSize, imgSize, 96, 96, PixelFormats.Pbgra32);
        bitmap.Render(visual);
        var encoder = new PngBitmapEncoder();
        encoder.Frames.Add(BitmapFrame.Create(bitmap));
        using (var stream = File.Create(args[1]))
        {
            encoder.Save(stream);
        }

        if (openImage)
        {
            Process.Start(new ProcessStartInfo(args[1]) { UseShellExecute = true });
        }
    }
}
