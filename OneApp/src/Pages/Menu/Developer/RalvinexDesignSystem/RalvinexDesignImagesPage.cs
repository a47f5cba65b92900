/*
 * Builds a developer page that lists images and font icons in a three-column grid under a search
 * bar. The constructor lays out a two-row grid, with the search bar attached to the view model's
 * search bar view model on top and a CollectionView filling the rest. The collection binds to
 * ImageItems, and its template builds one cell per item. Each cell shows either a bitmap or a font
 * icon, chosen by the item's IsFontIcon flag, above its type and display name.
 */
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Search;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem;
using OneApp.Styles;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem;

public class RalvinexDesignImagesPage : ContentArchetype
{
    /// <summary>
    /// Span sets both the column count of the items layout and the divisor for each cell's image
    /// height, so the two stay in step.
    /// </summary>
    private const int Span = 3;
    private const int ItemSpacing = 16;

    public RalvinexDesignImagesPage(RalvinexDesignImagesViewModel viewModel) : base(viewModel)
    {
        // The auto row sizes to the search bar and the star row gives the collection all remaining
        // height.
        var grid = new Grid
        {
            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Star }
            }
        };

        Container = grid;
        
        var searchBar = new AppSearchBar();
        searchBar.AttachViewModel(viewModel.SearchBarVM);

        grid.SetColumn(searchBar, 0);
        grid.SetRow(searchBar, 0);

        grid.Add(searchBar);

        var itemsCollectionView = CreateCollectionView(viewModel);
        grid.SetRow(itemsCollectionView, 1);

        grid.Children.Add(itemsCollectionView);
    }

    private CollectionView CreateCollectionView(RalvinexDesignImagesViewModel viewModel)
    {
        var collectionView = new CollectionView()
        {
            ItemTemplate = new DataTemplate(CreateItemView),
            ItemsLayout = new GridItemsLayout(Span, ItemsLayoutOrientation.Vertical)
            {
                HorizontalItemSpacing = ItemSpacing,
                VerticalItemSpacing = ItemSpacing
            }
        };
        
        // Binds by name against the page's binding context, so the list follows whatever
        // collection ImageItems returns.
        collectionView.SetBinding(ItemsView.ItemsSourceProperty, nameof(viewModel.ImageItems));
        
        return collectionView;
    }

    /// <summary>
    /// The DataTemplate calls this once for each cell it creates. Its bindings therefore resolve
    /// against a single ImageItem rather than the page's view model.
    /// </summary>
    private View CreateItemView()
    {
        var stackLayout = new StackLayout();

        var image = CreateImageView();
        stackLayout.Children.Add(image);

        var urlLabel = new B41Label
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.End,
            HorizontalTextAlignment = TextAlignment.Center
        };
        urlLabel.SetBinding(Label.TextProperty, nameof(RalvinexDesignImagesViewModel.ImageItem.TypeOfImage));

        stackLayout.Children.Add(urlLabel);
        
        var nameLabel = new B21Label
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.End,
            HorizontalTextAlignment = TextAlignment.Center
        };
        nameLabel.SetBinding(Label.TextProperty, nameof(RalvinexDesignImagesViewModel.ImageItem.DisplayName));

        stackLayout.Children.Add(nameLabel);
        
        return stackLayout;
    }

    private View CreateImageView()
    {
        var gridStack = new Grid();
        
        var contentSides = Span - 1;
        // Converts the screen width from pixels to device units and subtracts the gaps between
        // columns. A 1080-pixel display at density 3 gives 360 units, minus 2 × 16 = 328, so each
        // image area is 328 / 3 ≈ 109.3 units tall.
        var width =  (DeviceDisplay.MainDisplayInfo.Width/DeviceDisplay.MainDisplayInfo.Density) - contentSides * ItemSpacing;
        gridStack.HeightRequest = width * (1d / Span);

        var image = new CustomImage
        {
            VerticalOptions = LayoutOptions.Center,
            Aspect = Aspect.AspectFit
        };
        image.SetBinding(CustomImage.LocalImageProperty, nameof(RalvinexDesignImagesViewModel.ImageItem.ImageType));
        // The inverted converter hides the bitmap whenever IsFontIcon is true, while the font
        // image below binds the same flag directly. Only one of the two is visible at a time.
        image.SetBinding(IsVisibleProperty, nameof(RalvinexDesignImagesViewModel.ImageItem.IsFontIcon), converter: new InvertedBoolConverter());
        
        gridStack.Children.Add(image);
        
        var fontImage = new FontImageView
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center
        };
        fontImage.SetBinding(FontImageView.FontImageProperty, nameof(RalvinexDesignImagesViewModel.ImageItem.FontImage));
        fontImage.SetBinding(IsVisibleProperty, nameof(RalvinexDesignImagesViewModel.ImageItem.IsFontIcon));
        
        gridStack.Children.Add(fontImage);

        return gridStack;
    }
}
