using System;

namespace SPICE3LogViewer;

/// <summary>
/// One object of the robot's log: its position (X, Y) and diameter (Size) in µm, and whether it
/// was deleted.
/// </summary>
public record LogEntry(int Id, DateTime Time, double X, double Y, int Size, bool Deleted);
