/*
 * Adds a view to a grid and stretches it across every defined row and column.
 */
namespace OneApp.Controls.Helpers
{
    public static class GridHelper
    {
        public static void AddToGridAndFill(this Grid grid, View viewToAdd)
		{
			grid.Children.Add(viewToAdd);
			// A grid with no definitions leaves the view's default span of one.
			if (grid.RowDefinitions.Count > 0)
			{
				Grid.SetRowSpan(viewToAdd, grid.RowDefinitions.Count);
			}
			if (grid.ColumnDefinitions.Count > 0)
			{
				Grid.SetColumnSpan(viewToAdd, grid.ColumnDefinitions.Count);
			}
		}
    }
}
