/*
 * Builds a centred loading screen. A 3x3 grid has equal star rows above and below an auto-height
 * middle row, with 32-unit side columns. A product icon sits in the middle cell and is bound to
 * the view model's product properties. A spinner with description, driven directly by the view
 * model's LoadingVM, sits in the bottom row.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.LoadingSpinners;
using OneApp.Controls.Views.Custom;
using OneApp.Pages;
using OneApp.Styles;
using OneApp.Utilities;

namespace OneApp.Layouts.Archetypes.Specifics;

public abstract class LoadingArchetypePageBase : BasePage {
    public LoadingArchetypePageBase(LoadingArchetypePageViewModelBase viewModel) : base(viewModel) {
        Grid grid = new Grid() {};
        Content = grid;
        
        // The two equal star rows split the leftover height, which keeps the auto-sized icon row
        // vertically centred.
        grid.RowDefinitions = new RowDefinitionCollection() {
            new RowDefinition {Height = new GridLength(1, GridUnitType.Star)},
            new RowDefinition {Height = GridLength.Auto},
            new RowDefinition {Height = new GridLength(1, GridUnitType.Star)}
        };
        
        grid.ColumnDefinitions = new ColumnDefinitionCollection {
            new ColumnDefinition {Width = 32},
            new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)},
            new ColumnDefinition {Width = 32},
        };

        var icon = new CustomImage {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Start,
            Aspect = Aspect.AspectFit
        };

        // The binding paths are the view model's property names, so the icon follows whatever
        // derived view models assign to them.
        icon.SetBinding(CustomImage.ProductTypeProperty, nameof(LoadingArchetypePageViewModelBase.ProductType));
        icon.SetBinding(CustomImage.ProductInfoProperty, nameof(LoadingArchetypePageViewModelBase.ProductInfo));
        icon.SetBinding(CustomImage.ProductAssetColorIdProperty, nameof(LoadingArchetypePageViewModelBase.ColorId));
        icon.SetBinding(CustomImage.ProductImageProperty, nameof(LoadingArchetypePageViewModelBase.ImageType));
        grid.Add(icon, 1, 1);

        // Handed the LoadingVM instance directly rather than through a binding.
        var loadingSpinner = new LoadingSpinnerWithDescription(viewModel.LoadingVM);
        grid.Add(loadingSpinner, 1, 2);
    }
}
