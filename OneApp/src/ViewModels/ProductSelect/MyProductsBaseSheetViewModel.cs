using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Helpers.Warranty;
using OneApp.Interfaces;

namespace OneApp.ViewModels.ProductSelect;

/// <summary>
/// What the product sheets share: the product cells shown (a tap selects the product and closes
/// the sheet), the connected Bluetooth products kept apart and followed while the sheet is open,
/// and the commands of the sheet's top bar: add a product (closes the sheet asking for the setup
/// selector), open the menu, and put speakers in standby when any can be.
/// </summary>
public abstract class MyProductsBaseSheetViewModel : ViewModelBase
{
    private readonly IAppManagers _appManagers;
    private readonly IAppServices _appServices;
    private readonly ISheetManager _sheetManager;
    private readonly List<IProduct> _followedBluetoothProducts = new();
    private bool _canOpenStandbySheet;
    private bool _hasOnlineBluetoothProducts;

    protected MyProductsBaseSheetViewModel(IAppManagers appManagers, IAppServices appServices, ISheetManager sheetManager)
    {
        _appManagers = appManagers;
        _appServices = appServices;
        _sheetManager = sheetManager;
        OpenAddSheetCommand = new RelayCommand(() => CloseSheet(true));
        NavigateToMenuCommand = new RelayCommand(NavigateToMenu);
        StandbyCommand = new AsyncRelayCommand(OpenStandbySheetAsync);
    }

    public DispatchedObservableCollection<AppMyProductCellViewModel> ProductsToShow { get; } = new();

    public DispatchedObservableCollection<AppMyProductCellViewModel> OnlineBluetoothProducts { get; } = new();

    /// <summary>
    /// Set by the sheet: closes it, with true when the add-product setup should follow.
    /// </summary>
    public ICommand CloseSheetCommand { get; set; }

    public ICommand OpenAddSheetCommand { get; }

    public ICommand NavigateToMenuCommand { get; }

    public ICommand StandbyCommand { get; }

    public bool CanOpenStandbySheet
    {
        get => _canOpenStandbySheet;
        set => Set(ref _canOpenStandbySheet, value);
    }

    public bool HasOnlineBluetoothProducts
    {
        get => _hasOnlineBluetoothProducts;
        set => Set(ref _hasOnlineBluetoothProducts, value);
    }

    protected List<IDisposable> SubscriptionDisposables { get; } = new();

    public void Opened()
    {
        UpdateCanOpenStandbySheet();
        OnOpened();
    }

    public void Closed()
    {
        OnClosed();
        OnlineBluetoothProducts.ForEach(x => x.Unload());
        foreach (var product in _followedBluetoothProducts)
        {
            product.IsReachableChanged -= OnBluetoothProductReachableChanged;
        }

        _followedBluetoothProducts.Clear();
    }

    protected virtual void OnOpened()
    {
    }

    protected virtual void OnClosed()
    {
    }

    protected void AddProductToBeShown(IProduct product)
    {
        if (product != null)
        {
            ProductsToShow.AddOnUI((AppMyProductCellViewModel)CreateCell(product));
        }
    }

    protected ProductHeroActionCellBaseViewModel CreateCell(IProduct product)
    {
        return new AppMyProductCellViewModel(product, new RelayCommand(() => SelectProduct(product)));
    }

    /// <summary>
    /// The account's portable products are its Bluetooth products.
    /// </summary>
    protected void LoadBluetoothProducts()
    {
        LoadBluetoothProducts(_appManagers.ProductList.Products.Where(x => x.IsPortableProduct).ToList());
    }

    /// <summary>
    /// The connected ones are shown at once; every one is followed so it moves when it connects or
    /// disconnects while the sheet is open.
    /// </summary>
    protected virtual void LoadBluetoothProducts(IEnumerable<IProduct> products)
    {
        foreach (var product in products)
        {
            if (product.IsConnected)
            {
                AddOnlineBluetoothProduct(product);
            }

            product.IsReachableChanged += OnBluetoothProductReachableChanged;
            _followedBluetoothProducts.Add(product);
        }
    }

    protected virtual void AddOnlineBluetoothProduct(IProduct product)
    {
        if (!OnlineBluetoothProducts.Any(x => x.ProductInfo == product.ProductInfo))
        {
            var cell = (AppMyProductCellViewModel)CreateCell(product);
            cell.Load();
            OnlineBluetoothProducts.AddOnUI(cell);
        }

        HasOnlineBluetoothProducts = true;
    }

    protected virtual void RemoveOnlineBluetoothProduct(IProduct product)
    {
        var cell = OnlineBluetoothProducts.FirstOrDefault(x => x.ProductInfo == product.ProductInfo);
        if (cell != null)
        {
            cell.Unload();
            OnlineBluetoothProducts.RemoveOnUI(cell);
        }

        HasOnlineBluetoothProducts = OnlineBluetoothProducts.Any(x => x.ProductInfo != product.ProductInfo);
    }

    protected void UpdateCanOpenStandbySheet()
    {
        CanOpenStandbySheet = ProductStandbyHelper.AnyStandbyCapableSpeakers();
    }

    protected void DisposeSubscriptions()
    {
        SubscriptionDisposables.ForEach(x => x?.Dispose());
        SubscriptionDisposables.Clear();
    }

    private void OnBluetoothProductReachableChanged(object sender, ProductEventArgs e)
    {
        if (sender is not IProduct product)
        {
            return;
        }

        if (product.IsConnected)
        {
            AddOnlineBluetoothProduct(product);
        }
        else
        {
            RemoveOnlineBluetoothProduct(product);
        }
    }

    private void SelectProduct(IProduct product)
    {
        _appManagers.ProductManager.SetSelectedProduct(product);
        CloseSheet(false);
    }

    private void NavigateToMenu()
    {
        CloseSheet(false);
        _appServices.Navigation.NavigateToMenu();
    }

    private async Task OpenStandbySheetAsync()
    {
        if (CanOpenStandbySheet)
        {
            await _sheetManager.DisplayListSheetAsync(new ProductStandbySheetViewModel());
        }
    }

    private void CloseSheet(bool navigateToAddProduct)
    {
        if (CloseSheetCommand?.CanExecute(navigateToAddProduct) == true)
        {
            CloseSheetCommand.Execute(navigateToAddProduct);
        }
    }
}
