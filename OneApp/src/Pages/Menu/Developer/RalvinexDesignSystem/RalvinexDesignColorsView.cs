/*
 * Builds a developer page that shows a palette of named colors as tiles in a fixed grid. The
 * constructor makes the view model the binding context and then builds the content.
 * CreatePageContent gets an empty six-row, three-column grid from CreateGrid and fills it with
 * tiles from CreateColorItem. Each tile takes its background and text colors directly. Its title
 * and optional subtitle bind by property name to text on the view model.
 */
using System.ComponentModel;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Parallax;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem;
using OneApp.Styles;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem;

public class RalvinexDesignColorsView : ContentArchetype
{
    public RalvinexDesignColorsView(RalvinexDesignColorsViewModel model) : base(model)
    {
        // Setting the context here lets every tile's name-only bindings resolve against this view
        // model, because the tiles inherit it through the grid.
        BindingContext = model;
        Container = CreatePageContent();
    }

    /// <summary>
    /// Places 14 tiles by explicit row and column, leaving some cells empty. A tile with a null
    /// subtitle binding shows only a title. Dark tiles use white or grey text and light tiles black
    /// text.
    /// </summary>
    private View CreatePageContent()
    {
        var grid = CreateGrid();

        grid.Children.Add(CreateColorItem(0, 0, RalvinexColors.RalvinexBlack, nameof(RalvinexDesignColorsViewModel.RalvinexBlackText),
            nameof(RalvinexDesignColorsViewModel.RalvinexBlackDescription), RalvinexColors.RalvinexWhite, RalvinexColors.HighlightGrey));
        grid.Children.Add(CreateColorItem(0, 1, RalvinexColors.RalvinexWhite, nameof(RalvinexDesignColorsViewModel.RalvinexWhiteText),
            nameof(RalvinexDesignColorsViewModel.RalvinexWhiteDescription), RalvinexColors.RalvinexBlack, RalvinexColors.HighlightGrey));
        grid.Children.Add(CreateColorItem(0, 2, RalvinexColors.RalvinexYellow, nameof(RalvinexDesignColorsViewModel.RalvinexYellowText),
            null, RalvinexColors.RalvinexWhite, null));

        grid.Children.Add(CreateColorItem(1, 0, RalvinexColors.MetaGrey, nameof(RalvinexDesignColorsViewModel.MetaGreyText), null,
            RalvinexColors.RalvinexWhite, null));
        // Column 2 in row 1 leaves the middle cell of that row empty, so warning red lines up
        // under the yellow tile.
        grid.Children.Add(CreateColorItem(1, 2, RalvinexColors.WarningRed, nameof(RalvinexDesignColorsViewModel.WarningText),
            null, RalvinexColors.RalvinexWhite, null));

        grid.Children.Add(CreateColorItem(2, 0, RalvinexColors.HighlightGrey, nameof(RalvinexDesignColorsViewModel.HighlightText),
            nameof(RalvinexDesignColorsViewModel.HighlightDescription), RalvinexColors.RalvinexBlack, RalvinexColors.MetaGrey));
        grid.Children.Add(CreateColorItem(2, 1, RalvinexColors.HighlightBlack, nameof(RalvinexDesignColorsViewModel.HighlightDarkText),
            nameof(RalvinexDesignColorsViewModel.HighlightDarkDescription), RalvinexColors.RalvinexWhite, RalvinexColors.HighlightGrey));
        grid.Children.Add(CreateColorItem(2, 2, RalvinexColors.SuccessGreen, nameof(RalvinexDesignColorsViewModel.AcceptText),
            null, RalvinexColors.RalvinexWhite, null));

        grid.Children.Add(CreateColorItem(3, 0, RalvinexColors.SelectedGrey, nameof(RalvinexDesignColorsViewModel.SelectedText),
            nameof(RalvinexDesignColorsViewModel.SelectedDescription), RalvinexColors.RalvinexBlack, RalvinexColors.MetaGrey));
        grid.Children.Add(CreateColorItem(3, 1, RalvinexColors.SelectedBlack, nameof(RalvinexDesignColorsViewModel.SelectedDarkText),
            nameof(RalvinexDesignColorsViewModel.SelectedDarkDescription), RalvinexColors.RalvinexWhite, RalvinexColors.HighlightGrey));

        grid.Children.Add(CreateColorItem(4, 0, RalvinexColors.ActionGrey, nameof(RalvinexDesignColorsViewModel.ActionText), null,
            RalvinexColors.RalvinexBlack, null));
        grid.Children.Add(CreateColorItem(4, 1, RalvinexColors.ActionBlack, nameof(RalvinexDesignColorsViewModel.ActionDarkText), null,
            RalvinexColors.RalvinexWhite, null));

        // Both background tiles bind the same BackgroundText property, so the light and dark
        // backgrounds share one caption.
        grid.Children.Add(CreateColorItem(5, 0, RalvinexColors.White, nameof(RalvinexDesignColorsViewModel.BackgroundText), null,
            RalvinexColors.RalvinexBlack, null));
        grid.Children.Add(CreateColorItem(5, 1, RalvinexColors.BrandBlack, nameof(RalvinexDesignColorsViewModel.BackgroundText), null,
            RalvinexColors.RalvinexWhite, null));

        return new ContentView
        {
            Content = grid
        };
    }

    /// <summary>
    /// Builds six fixed rows of 80 units and three equal star columns, with 16 units between cells.
    /// Tiles go beyond the sixth row or third column only if this grid is changed too.
    /// </summary>
    private Grid CreateGrid()
    {
        var grid = new Grid
        {
            ColumnSpacing = 16,
            RowSpacing = 16
        };

        grid.Margin = new Thickness(16, 0);

        grid.RowDefinitions.Add(new RowDefinition
        {
            Height = 80
        });

        grid.RowDefinitions.Add(new RowDefinition
        {
            Height = 80
        });

        grid.RowDefinitions.Add(new RowDefinition
        {
            Height = 80
        });

        grid.RowDefinitions.Add(new RowDefinition
        {
            Height = 80
        });

        grid.RowDefinitions.Add(new RowDefinition
        {
            Height = 80
        });

        grid.RowDefinitions.Add(new RowDefinition
        {
            Height = 80
        });

        grid.ColumnDefinitions.Add(new ColumnDefinition
        {
            Width = GridLength.Star,
        });

        grid.ColumnDefinitions.Add(new ColumnDefinition
        {
            Width = GridLength.Star,
        });

        grid.ColumnDefinitions.Add(new ColumnDefinition
        {
            Width = GridLength.Star,
        });

        return grid;
    }

    /// <summary>
    /// The titleBinding and subtitleBinding arguments are property names on the binding context,
    /// not display text. The row and column are stored as attached grid properties, so the tile
    /// only takes its place once it is added to the grid.
    /// </summary>
    private View CreateColorItem(int row, int column,
        Color backgroundColor,
        string titleBinding,
        string subtitleBinding, Color titleColor, Color subtitleColor)
    {
        var button = new ColorItem()
        {
            BackgroundColor = backgroundColor,
            TitleColor = titleColor
        };
        button.SetBinding(ColorItem.TitleProperty, titleBinding);

        // With a null or empty subtitle binding, neither subtitle text nor subtitle color is set,
        // so a null subtitleColor passed with it is never used.
        if (!string.IsNullOrEmpty(subtitleBinding))
        {
            button.SetBinding(ColorItem.SubtitleProperty, subtitleBinding);
            // When a subtitle is bound but no color is given, the subtitle falls back to white.
            button.SubtitleColor = subtitleColor ?? Colors.White;
        }

        Grid.SetRow(button, row);
        Grid.SetColumn(button, column);

        return button;
    }
}
