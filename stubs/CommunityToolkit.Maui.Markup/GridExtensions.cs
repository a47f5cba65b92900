// Stand-in for CommunityToolkit.Maui.Markup (not served): sets a view's grid column and column span,
// returning the view so calls chain.
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Markup;

public static class GridExtensions
{
    public static TBindable Column<TBindable>(this TBindable bindable, int column) where TBindable : BindableObject
    {
        Grid.SetColumn(bindable, column);
        return bindable;
    }

    public static TBindable ColumnSpan<TBindable>(this TBindable bindable, int span) where TBindable : BindableObject
    {
        Grid.SetColumnSpan(bindable, span);
        return bindable;
    }
}
