// Stand-in for CommunityToolkit.Maui.Markup (not served): the app imports this class with
// `using static` and defines grid rows and columns from their sizes with Columns.Define / Rows.Define.
namespace CommunityToolkit.Maui.Markup;

public static class GridRowsColumns
{
    public static class Columns
    {
        public static ColumnDefinitionCollection Define(params GridLength[] widths) =>
            new(widths.Select(width => new ColumnDefinition(width)).ToArray());
    }

    public static class Rows
    {
        public static RowDefinitionCollection Define(params GridLength[] heights) =>
            new(heights.Select(height => new RowDefinition(height)).ToArray());
    }
}
