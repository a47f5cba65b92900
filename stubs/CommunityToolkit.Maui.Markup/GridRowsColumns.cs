// Stand-in for CommunityToolkit.Maui.Markup (not served): the app imports this class with
// `using static` but uses none of its members; the class only has to exist.
namespace CommunityToolkit.Maui.Markup;

public static class GridRowsColumns
{
}
