namespace OneApp.Views.ProductControl.SweetSpot;

/// <summary>
/// Grid placement that hands the grid back, so the sweet spot sheet can place its views in one
/// chain of calls.
/// </summary>
public static class FluentGridExtensions
{
    public static Grid AddWithSpan(this Grid grid, View view, int row = 0, int column = 0, int rowSpan = 1, int columnSpan = 1)
    {
        Microsoft.Maui.Controls.GridExtensions.AddWithSpan(grid, view, row, column, rowSpan, columnSpan);
        return grid;
    }
}
