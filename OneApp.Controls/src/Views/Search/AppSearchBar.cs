/*
 * Builds a pill-shaped search bar with a magnifying glass icon, a text entry and a cancel cross in
 * one row. All controls are created in the constructor, and their bindings are given only as
 * paths. Nothing resolves until AttachViewModel assigns a SearchBarViewModel as the binding
 * context. The entry takes the view model's SearchInputViewModel as its own context, while the
 * cross reads its visibility and its tap command from the bar's view model.
 */
using OneApp.Controls.Extensions;
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.Search;
using OneApp.Controls.Views.Custom;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Styles;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Controls.Views.Search;

public class AppSearchBar : ContentView
{
    public AppSearchBar()
    {
        Content = InitUI();
    }

    public void AttachViewModel(SearchBarViewModel vm)
    {
        BindingContext = vm;
        this.SetupControlBaseBindings();
    }

    private View InitUI()
    {
        // A corner radius of 24 is half the 48 height, so both ends are fully round.
        Border mainBorder = new()
        {
            StrokeShape = new RoundRectangle
            {
                CornerRadius = 24
            },
            StrokeThickness = 0,
            BackgroundColor = RalvinexColors.ActionGrey,
            HeightRequest = 48,
        };

        // The columns are Auto, star, Auto: the icon and the cross keep their natural widths, and
        // the entry takes all the remaining space.
        Grid contentGrid = new()
        {
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition
                {
                    Width = GridLength.Auto
                },
                new ColumnDefinition(),
                new ColumnDefinition
                {
                    Width = GridLength.Auto,
                },
            },

            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Center,
        };

        mainBorder.Content = contentGrid;

        CustomImage searchIcon = new()
        {
            Margin = new Thickness(8, 0, 0, 0),
            LocalImage = ImageType.MagnifyingGlass,
            HorizontalOptions = LayoutOptions.Start,
            TintColor = RalvinexColors.RalvinexBlack,
        };

        contentGrid.Add(searchIcon, 0, 0);

        CustomNonFramedEntry searchInput = new()
        {
            HorizontalOptions = LayoutOptions.Fill,
            PlaceholderColor = RalvinexColors.RalvinexBlack,
            Margin = new Thickness(8, 0)
        };
        // The entry's context is the child view model, so any bindings that SetupBindings adds
        // resolve against it and not against the search bar's view model.
        searchInput.SetBinding(BindingContextProperty, nameof(SearchBarViewModel.SearchInputViewModel));
        searchInput.SetupBindings();
        contentGrid.Add(searchInput, 1, 0);

        CustomImage crossImage = new()
        {
            FontImage = FontImageEnum.CancelCross,
            Margin = new Thickness(0, 0, 16, 0),
            HorizontalOptions = LayoutOptions.Start,
            TintColor = RalvinexColors.ActionBlack,
        };

        TapGestureRecognizer cancelTap = new();
        cancelTap.SetBinding(TapGestureRecognizer.CommandProperty, "CancelCommand");
        crossImage.GestureRecognizers.Add(cancelTap);

        contentGrid.Add(crossImage, 2, 0);

        crossImage.SetBinding(IsVisibleProperty, nameof(SearchBarViewModel.SearchCrossVisible));

        return mainBorder;
    }
}
