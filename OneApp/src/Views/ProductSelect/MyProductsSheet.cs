/*
 * Builds a simpler product sheet around one two-column collection view bound to
 * MyProductsSheetViewModel. Online Bluetooth products form the header and ProductsToShow fills the
 * grid. The offline Bluetooth grid alone is the footer, with no standby button.
 */
using OneApp.Controls.Converters;
using OneApp.Controls.Views.Custom;
using OneApp.ViewModels.ProductSelect;

namespace OneApp.Views.ProductSelect;

internal class MyProductsSheet : MyProductsBaseSheet
{
    MyProductsSheetViewModel _viewModel;

    AppCollectionView _productsCollection = new(isRoot: true);
    StackLayout _onlineBluetoothProducts = new();
    CustomProductsGrid _offlineBluetoothProducts = new(false);

    public MyProductsSheet(MyProductsSheetViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        // _viewModel is assigned first because the builders read it.
        PrepareUIElements();
    }

    protected override void PrepareUIElements()
    {
        base.PrepareUIElements();
        // The star row is added before any builder runs, so the collection view gets the remaining
        // height.
        _container.AddRowDefinition(new(GridLength.Star));
        // Order is free here: all three builders set the same collection view instance.
        CreateOfflineBluetoothView();
        CreateOnlineBluetoothView();
        CreateCollectionView();
    }

    /// <summary>
    /// The insets passed in are ignored; this sheet adds no safe-area padding.
    /// </summary>
    public override void ApplySafeAreaInsetsIfAny(Thickness safeAreaInsets) { }

    #region UI Creation

    void CreateOnlineBluetoothView()
    {
        _onlineBluetoothProducts.Spacing = 0;
        BindableLayout.SetItemTemplate(_onlineBluetoothProducts, new DataTemplate(typeof(MyProductHorizontalActionCell)));
        // Bound to the current collection object only; a later replacement of that property is not
        // followed.
        BindableLayout.SetItemsSource(_onlineBluetoothProducts, _viewModel.OnlineBluetoothProducts);
        var onlineBluetoothContentView = new ContentView
        {
            VerticalOptions = LayoutOptions.Start,
            Content = _onlineBluetoothProducts
        };
        // Vertical padding is 12 when online products exist, otherwise zero.
        onlineBluetoothContentView.SetBinding(PaddingProperty, new Binding(nameof(_viewModel.HasOnlineBluetoothProducts), converter: new ObjectToObjectConverter(true)
        {
            TrueObject = new Thickness(0, 12),
            FalseObject = new Thickness(0, 0),
        }
        ));
        onlineBluetoothContentView.SetBinding(IsVisibleProperty, nameof(_viewModel.HasOnlineBluetoothProducts));

        _productsCollection.Header = onlineBluetoothContentView;
    }

    void CreateCollectionView()
    {
        _productsCollection.ItemsLayout = new GridItemsLayout(2, ItemsLayoutOrientation.Vertical)
        {
            HorizontalItemSpacing = 8
        };
        _productsCollection.IsGrouped = false;
        _productsCollection.Margin = new Thickness(8, 0);
        _productsCollection.ItemTemplate = new DataTemplate(CreateMyProductCell);
        // All cells are sized from the first item.
        _productsCollection.ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem;
        _productsCollection.SetBinding(AppCollectionView.ItemsSourceProperty, nameof(_viewModel.ProductsToShow));

        _container.AddWithSpan(_productsCollection, 1, 0, 1, 3);
    }

    void CreateOfflineBluetoothView()
    {
        _offlineBluetoothProducts.SetBinding(CustomProductsGrid.ProductsProperty, nameof(_viewModel.OfflineBluetoothProducts));
        _offlineBluetoothProducts.SetBinding(IsVisibleProperty, nameof(_viewModel.HasOfflineBluetoothProducts));

        _productsCollection.Footer = _offlineBluetoothProducts;
    }
    #endregion
}
