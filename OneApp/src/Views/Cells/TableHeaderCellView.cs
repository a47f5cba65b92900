/*
 * Builds the table's header row on a SeaShell background, using the same two equal star columns
 * and padding as the body rows so each heading sits over its column.
 */
using OneApp.Controls.Converters;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;
using OneApp.Strings;

namespace OneApp.Views.Cells;

public class TableHeaderCellView : ContentView
{
    public TableHeaderCellView()
    {
        var grid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star)
            },
            BackgroundColor = RalvinexColors.SeaShell,
            Padding = new Thickness(SharedDimens.Spacing8, SharedDimens.Spacing8)
        };

        // Header labels are start-aligned and vertically centred, and unlike body rows they have
        // no line limit.
        var actionLabel = new H4Label
        {
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
        };

        actionLabel.SetBinding(Label.TextProperty, nameof(OneApp.ViewModels.Cells.TableViewModel.Action));

        var descriptionLabel = new H4Label
        {
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
        };

        // The Description goes through the same FormattedStringConverter as in body rows, so
        // headings can carry formatting too.
        descriptionLabel.SetBinding(Label.FormattedTextProperty,
            nameof(OneApp.ViewModels.Cells.TableViewModel.Description), converter: new FormattedStringConverter());

        grid.Add(actionLabel, 0,0);
        grid.Add(descriptionLabel, 1,0);
        Content = grid;
    }
}
