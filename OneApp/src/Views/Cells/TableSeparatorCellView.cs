/*
 * Draws a 1-unit light gray line, inset by Spacing8 on every side, to separate table rows.
 */
using OneApp.Controls.Styles;

namespace OneApp.Views.Cells;

public class TableSeparatorCellView : ContentView
{
    public TableSeparatorCellView()
    {
        var boxView = new BoxView
        {
            HeightRequest = 1,
            BackgroundColor = Colors.LightGray,
            Margin = new Thickness(SharedDimens.Spacing8, SharedDimens.Spacing8)
        };

        Content = boxView;
    }
}
