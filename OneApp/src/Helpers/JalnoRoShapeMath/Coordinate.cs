namespace OneApp.Helpers.JalnoRoShapeMath;

/// <summary>
/// A tile's column (X) and row (Y) in a shape's grid.
/// </summary>
public readonly record struct Coordinate(int X, int Y);
