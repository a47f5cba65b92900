/*
 * Lets the user pick a preferred store, or asks for location permission when it is missing. Two
 * layers share one grid cell. A dealer list is shown when the page model reports location
 * permission. A permission prompt with an image, a header, a description and a settings button is
 * shown when it does not. Both layers bind to the same HasLocationPermission value, one directly
 * and one inverted. At any moment exactly one of them is visible. All bindings are by property
 * name and resolve against the page's binding context.
 */
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Account;
using OneApp.ViewModels.Cells;

namespace OneApp.Pages.Store;

public class MenuAccountSelectStoreView : FixedArchetype
{
    public MenuAccountSelectStoreView(MenuAccountSelectStorePageModel viewModel) : base(viewModel)
    {
        var grid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition {Height = GridLength.Star},
                new RowDefinition {Height = GridLength.Auto}
            }
        };
        // Shows the dealer list only while permission is granted.
        grid.SetBinding(VisualElement.IsVisibleProperty, nameof(viewModel.HasLocationPermission));
        
        var collectionView = new CollectionView
        {
            ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical)
            {
                ItemSpacing = SharedDimens.Spacing4
            },
            Margin = new Thickness(SharedDimens.Spacing16, 0),

            ItemTemplate = new DataTemplate(() =>
            {
                // The template makes a fresh cell for every realised item. Each cell takes the
                // matching dealer as its binding context.
                return new PreferredStoreActionCell();
            })
        };
        // Items come from DealerList. The list shows nothing until that property holds a
        // collection.
        collectionView.SetBinding(ItemsView.ItemsSourceProperty, nameof(viewModel.DealerList));
        grid.Add(collectionView, 0, 0);
        
        var permissionView = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Star },
                new RowDefinition { Height = GridLength.Auto }
            },
        };
        // The inverted converter makes this the exact complement of the dealer list's visibility.
        permissionView.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasLocationPermission", converter: new InvertedBoolConverter()));
        
        // Centred vertically in the Star row, so the text block floats above the Auto row that
        // holds the button.
        var permissionContainer = new StackLayout
        {
            VerticalOptions = LayoutOptions.Center,
            Spacing = 16,
            Padding = new Thickness(16, 0)
        };
        permissionContainer.Children.Add(new CustomImage
        {
            LocalImage = ImageType.BitmapMap,
            HorizontalOptions = LayoutOptions.Center
        });
        
        var headerLabel = new B11Label
        {
            MaxLines = 0,
            HorizontalTextAlignment = TextAlignment.Center,
            HorizontalOptions = LayoutOptions.Center
        };
        headerLabel.SetBinding(Label.TextProperty, nameof(viewModel.PermissionHeader));
        permissionContainer.Children.Add(headerLabel);
        
        var descriptionLabel = new B21Label
        {
            MaxLines = 0,
            HorizontalTextAlignment = TextAlignment.Center,
            HorizontalOptions = LayoutOptions.Center
        };
        descriptionLabel.SetBinding(Label.TextProperty, nameof(viewModel.PermissionDescription));
        permissionContainer.Children.Add(descriptionLabel);
        
        permissionView.Add(permissionContainer, 0, 0);
        
        var button = new PrimaryButton();
        // The button's command and label both come from the page model, so the settings action is
        // defined there.
        button.SetBinding(Button.CommandProperty, nameof(viewModel.GoToSettingsCommand));
        button.SetBinding(Button.TextProperty, nameof(viewModel.PermissionButtonText));
        permissionView.Add(button, 0, 1);
        
        // Both layers go into the same single cell and overlap. The visibility bindings, not their
        // position, decide which one appears.
        var container = new Grid();
        container.Children.Add(grid);
        container.Children.Add(permissionView);
       
        Container = container;
    }
}
