/*
 * Builds a product sheet around one two-column collection view. Its header, item grid and footer
 * all bind to MyProductsLocationsSheetViewModel. PrepareUIElements runs the base setup first. It
 * then builds a header of online Bluetooth products, the grid of ProductsToShow, and a footer with
 * offline Bluetooth products and a standby button. Each builder writes into the same
 * _productsGroupedCollectionView, which exists from field initialisation, so header and footer
 * need not wait for the grid setup. Visibility, padding, colors and enabled state follow
 * view-model flags through bindings.
 */
using OneApp.Controls.Converters;
using BoolToColorConverter = OneApp.Helpers.BoolToColorConverter;
using OneApp.Controls.Platforms.Android;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.FontImage;
using OneApp.Strings;
using OneApp.Styles;
using OneApp.ViewModels.ProductSelect;

namespace OneApp.Views.ProductSelect;

internal class MyProductsLocationsSheet : MyProductsLocationBaseSheet
{
    MyProductsLocationsSheetViewModel _viewModel;

    AppCollectionView _productsGroupedCollectionView = new(isRoot: true);
    StackLayout _onlineBluetoothProducts = new();
    CustomProductsGrid _offlineBluetoothProducts = new(true);

    public MyProductsLocationsSheet(MyProductsLocationsSheetViewModel viewModel) : base(viewModel)
    {
        // Must be assigned before PrepareUIElements runs, because the builders read _viewModel and
        // it is null until this line.
        _viewModel = viewModel;
        PrepareUIElements();
    }

    protected override void PrepareUIElements()
    {
        // Base setup comes first; CreateProductsView adds a row to _container and places the
        // collection view in it.
        base.PrepareUIElements();
        CreateOnlineBluetoothView();
        CreateProductsView();
        CreateOfflineBluetoothView();
    }

    #region UI Creation

    void CreateOnlineBluetoothView()
    {
        _onlineBluetoothProducts.Spacing = 0;
        BindableLayout.SetItemTemplate(_onlineBluetoothProducts, new DataTemplate(typeof(MyProductHorizontalActionCell)));
        // Set once to the collection object the view model holds now, not bound. If the property
        // later points to a new collection, this layout won't see it.
        BindableLayout.SetItemsSource(_onlineBluetoothProducts, _viewModel.OnlineBluetoothProducts);
        var onlineBluetoothContentView = new ContentView
        {
            VerticalOptions = LayoutOptions.Start,
            Content = _onlineBluetoothProducts
        };
        // HasOnlineBluetoothProducts true gives 12 units above and below the list; false gives
        // zero.
        onlineBluetoothContentView.SetBinding(PaddingProperty, new Binding(nameof(_viewModel.HasOnlineBluetoothProducts), converter: new ObjectToObjectConverter(true)
        {
            TrueObject = new Thickness(0, 12),
            FalseObject = new Thickness(0, 0),
        }
        ));
        // The header is also hidden when there are no online products, so it takes no space.
        onlineBluetoothContentView.SetBinding(IsVisibleProperty, nameof(_viewModel.HasOnlineBluetoothProducts));

        _productsGroupedCollectionView.Header = onlineBluetoothContentView;
    }

    void CreateProductsView()
    {
        // Products fill two columns left to right, 8 units apart, and scroll vertically.
        _productsGroupedCollectionView.ItemsLayout = new GridItemsLayout(2, ItemsLayoutOrientation.Vertical)
        {
            HorizontalItemSpacing = 8
        };

        _productsGroupedCollectionView.IsGrouped = false;
        _productsGroupedCollectionView.Margin = new Thickness(8, 0);
        // Every cell takes the size measured for the first item, so product cells should share one
        // height.
        _productsGroupedCollectionView.ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem;
        _productsGroupedCollectionView.ItemTemplate = new DataTemplate(CreateMyProductCell);
        _productsGroupedCollectionView.SetBinding(AppCollectionView.ItemsSourceProperty, nameof(_viewModel.ProductsToShow));

        // The star row gives the collection view the height left over by the base layout.
        _container.RowDefinitions.Add(new RowDefinition(GridLength.Star));
        _container.AddWithSpan(_productsGroupedCollectionView, 1, 0, 1, 3);
    }

    void CreateOfflineBluetoothView()
    {
        _offlineBluetoothProducts.SetBinding(CustomProductsGrid.ProductsProperty, nameof(_viewModel.OfflineBluetoothProducts));
        _offlineBluetoothProducts.SetBinding(IsVisibleProperty, nameof(_viewModel.HasOfflineBluetoothProducts));

        var standbyIcon = new FontImageView
        {
            FontImage = FontImageEnum.Standby,
            FontSize = 24,
            VerticalOptions = LayoutOptions.Center,
        };
        // Icon and label use the same rule: black while CanOpenStandbySheet is true, disabled grey
        // otherwise.
        standbyIcon.SetBinding(Label.TextColorProperty, new Binding(nameof(_viewModel.CanOpenStandbySheet), converter: new BoolToColorConverter
        {
            TrueColor = RalvinexColors.RalvinexBlack,
            FalseColor = RalvinexColors.GreyDisabled
        }));

        var standbyLabel = new B12Label
        {
            Text = FeatureResources.Standby,
            VerticalOptions = LayoutOptions.Center
        };
        standbyLabel.SetBinding(Label.TextColorProperty, new Binding(nameof(_viewModel.CanOpenStandbySheet), converter: new BoolToColorConverter
        {
            TrueColor = RalvinexColors.RalvinexBlack,
            FalseColor = RalvinexColors.GreyDisabled
        }));

        var standbyStackLayout = new HorizontalStackLayout
        {
            Spacing = 12,
            Children = {
                standbyIcon,
                standbyLabel,
            }
        };

        var standbyTapGesture = new TapGestureRecognizer();
        // Tapping the standby button runs StandbyCommand from the binding context.
        standbyTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(_viewModel.StandbyCommand));

        // The bottom margin is the Android bottom bar height plus 24, so a 48 unit bar gives 72.
        // This keeps the button clear of the bar.
        var standbyButtonView = new Border
        {
            BackgroundColor = RalvinexColors.ActionGrey,
            Content = standbyStackLayout,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Start,
            Padding = new Thickness(16, 8),
            Margin = new Thickness(0, 12, 0, AndroidWindowProperties.BottomBarHeightDP + 24),
            StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle
            {
                CornerRadius = 4
            },
            GestureRecognizers =
            {
                standbyTapGesture,
            }
        };

        // While CanOpenStandbySheet is false the button is disabled, matching its grey text.
        standbyButtonView.SetBinding(IsEnabledProperty, nameof(_viewModel.CanOpenStandbySheet));

        var container = new VerticalStackLayout
        {
            Children = {
                _offlineBluetoothProducts,
                standbyButtonView
            }
        };

        // The footer stacks offline products above the standby button and scrolls with the grid.
        _productsGroupedCollectionView.Footer = container;
    }

    #endregion
}
