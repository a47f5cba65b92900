/*
 * Lays out a table body row as two equal-width columns. The Action text goes on the left, and the
 * Description goes on the right as formatted text produced by FormattedStringConverter.
 */
using OneApp.Controls.Converters;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;
using OneApp.Strings;

namespace OneApp.Views.Cells;

public class TableContentCellView : ContentView
{
    public TableContentCellView()
    {
        // Two star columns split the width evenly, the same split the header row uses, so the
        // columns line up.
        var grid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star)
            },
            Padding = new Thickness(SharedDimens.Spacing8, SharedDimens.Spacing8)
        };

        // Word wrap with a 15-line cap lets long entries make the row taller. The right padding
        // keeps a gap between the two halves.
        var actionLabel = new B21Label
        {
            TextColor = RalvinexColors.RalvinexBlack,
            LineBreakMode = LineBreakMode.WordWrap,
            MaxLines = 15,
            Padding = new Thickness(0, 0, SharedDimens.Spacing4, 0)
        };

        actionLabel.SetBinding(Label.TextProperty, nameof(OneApp.ViewModels.Cells.TableViewModel.Action));

        var descriptionLabel = new B21Label
        {
            TextColor = RalvinexColors.RalvinexBlack,
            LineBreakMode = LineBreakMode.WordWrap,
            MaxLines = 15,
            Padding = new Thickness(0, 0, SharedDimens.Spacing4, 0)
        };

        descriptionLabel.SetBinding(Label.FormattedTextProperty,
            nameof(OneApp.ViewModels.Cells.TableViewModel.Description), converter: new FormattedStringConverter());

        grid.Add(actionLabel, 0,0);
        grid.Add(descriptionLabel, 1,0);
        Content = grid;
    }
}
