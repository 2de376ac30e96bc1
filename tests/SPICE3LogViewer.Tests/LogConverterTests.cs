/*
 * Checks that ReadLog turns each line of a temporary log file into a LogEntry in file order, and
 * that a decimal comma makes it throw.
 */
using System;
using System.IO;
using Xunit;

namespace SPICE3LogViewer.Tests;

public class LogConverterTests
{
    /// <summary>
    /// Creates a new temporary file holding the lines and returns its path.
    /// </summary>
    private static string WriteLog(params string[] lines)
    {
        var fileName = Path.GetTempFileName();
        File.WriteAllLines(fileName, lines);
        return fileName;
    }

    [Fact]
    public void ReadLogReturnsEveryLineInFileOrder()
    {
        var fileName = WriteLog(
            "7;2026-12-01T10:00:00;120.5;80;20;False",
            "3;2026-12-01T10:00:05;-4.25;0.5;8;True",
            "12;2026-12-01T10:01:00;0;-300;150;False");

        var entries = LogConverter.ReadLog(fileName);

        // Record equality compares every field, so this checks each parsed value and their order.
        Assert.Equal(new[]
        {
            new LogEntry(7, new DateTime(2026, 12, 1, 10, 0, 0), 120.5, 80, 20, false),
            new LogEntry(3, new DateTime(2026, 12, 1, 10, 0, 5), -4.25, 0.5, 8, true),
            new LogEntry(12, new DateTime(2026, 12, 1, 10, 1, 0), 0, -300, 150, false),
        }, entries);
    }

    [Fact]
    public void ReadLogThrowsOnMalformedLine()
    {
        var fileName = WriteLog(
            "1;2026-12-01T10:00:00;120.5;80;20;False",
            "2;2026-12-01T10:00:05;12,5;80;20;False");

        // The Float style allows no thousands separator, so "12,5" throws.
        Assert.Throws<FormatException>(() => LogConverter.ReadLog(fileName));
    }
}
