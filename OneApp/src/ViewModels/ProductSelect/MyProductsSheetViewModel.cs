/*
 * Lists home-page products and offline Bluetooth products in a sheet. Opening adds a cell for each
 * non-portable product that can be shown on the home page, sorted by HomeViewSortIndex, subscribes
 * to its playback state and then loads the cells. Closing disposes those subscriptions and unloads
 * the cells. Disconnected Bluetooth products get cells in OfflineBluetoothProducts, which shrinks
 * and grows as products connect and disconnect. ProductLocationGroup is a named list that hides
 * its items by stashing and clearing them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using OneApp.Core.Extensions;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Interfaces;
using System.Linq;
using System.Reactive.Linq;
using OneApp.Core.Interfaces;
using OneApp.Logging;
using OneApp.Controls.Common;
using OneApp.ViewModels.ProductSelect;

namespace OneApp.ViewModels.ProductSelect;

public class MyProductsSheetViewModel : MyProductsBaseSheetViewModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MyProductsSheetViewModel));
    private readonly IAppManagers _appManagers;
    private bool _hasOfflineBluetoothProducts;
    public DispatchedObservableCollection<MyProductCellViewModel> OfflineBluetoothProducts { get; } = new();

    public MyProductsSheetViewModel(IAppManagers appManagers, IAppServices appServices, ISheetManager sheetManager) : base(appManagers, appServices, sheetManager)
    {
        _appManagers = appManagers;
    }

    public bool HasOfflineBluetoothProducts
    {
        get => _hasOfflineBluetoothProducts;
        set => Set(ref _hasOfflineBluetoothProducts, value);
    }

    protected override void OnOpened()
    {
        LoadProducts();
        ProductsToShow.ForEach(x => x.Load());
    }

    protected override void OnClosed()
    {
        UnloadProducts();
        ProductsToShow.ForEach(x => x.Unload());
    }

    public void LoadProducts()
    {
        // Each playback-state change calls UpdateCanOpenStandbySheet. The subscriptions go into
        // SubscriptionDisposables, which UnloadProducts disposes on close, so every open
        // subscribes afresh.
        foreach (var product in _appManagers.ProductList.Products.Where(x => !x.IsPortableProduct && x.CanBeShownOnHomePage).OrderBy(x => x.ProductInfo.HomeViewSortIndex))
        {
            AddProductToBeShown(product);

            SubscriptionDisposables.Add(product.NewPlayback.PlaybackStateBehavior.Subscribe((e) =>
            {
                UpdateCanOpenStandbySheet();
            }));
        }
        LoadBluetoothProducts();
    }

    private void UnloadProducts()
    {
        DisposeSubscriptions();
    }

    /// <summary>
    /// Disconnected products get offline cells first; the flag follows the list count, and then the
    /// base class handles the full set.
    /// </summary>
    protected override void LoadBluetoothProducts(IEnumerable<IProduct> products)
    {
        foreach (var product in products.Where(x => !x.IsConnected))
        {
            OfflineBluetoothProducts.AddOnUI((MyProductCellViewModel)CreateCell(product));
        }

        CheckIfAnyOfflineBluetoothProducts();
        base.LoadBluetoothProducts(products);
    }

    /// <summary>
    /// Matching is on ProductInfo with ==. A product that comes online loses its offline cell, and
    /// the flag is recomputed only when a cell was removed.
    /// </summary>
    protected override void AddOnlineBluetoothProduct(IProduct product)
    {
        base.AddOnlineBluetoothProduct(product);
        var productCell = OfflineBluetoothProducts.FirstOrDefault(x => x.ProductInfo == product.ProductInfo);
        if (productCell != null)
        {
            OfflineBluetoothProducts.RemoveOnUI(productCell);
            CheckIfAnyOfflineBluetoothProducts();
        }
    }

    /// <summary>
    /// A product that goes offline gets one offline cell unless a cell with the same ProductInfo is
    /// already there, and the flag is set true directly.
    /// </summary>
    protected override void RemoveOnlineBluetoothProduct(IProduct product)
    {
        base.RemoveOnlineBluetoothProduct(product);

        if (OfflineBluetoothProducts.FirstOrDefault(x => x.ProductInfo == product.ProductInfo) == null)
        {
            HasOfflineBluetoothProducts = true;
            OfflineBluetoothProducts.AddOnUI((MyProductCellViewModel)CreateCell(product));
        }
    }

    private void CheckIfAnyOfflineBluetoothProducts()
    {
        HasOfflineBluetoothProducts = OfflineBluetoothProducts.Count > 0;
    }
}

/// <summary>
/// Named collection of product cells whose visibility is changed by removing and restoring its
/// items.
/// </summary>
internal class ProductLocationGroup : DispatchedObservableCollection<MyProductCellViewModel>
{
    private List<MyProductCellViewModel> _products;
    private bool _isHeaderVisible;
    public ProductLocationGroup(string groupName, List<MyProductCellViewModel> products) : base(products)
    {
        _products = products;
        GroupName = groupName;
    }

    public string GroupName { get; }

    /// <summary>
    /// Visible means the group holds at least one item. Hiding copies the current items into
    /// _products and clears the list; showing reinserts that copy from index 0 in the same order.
    /// Either way, setting the state it already has does nothing.
    /// </summary>
    public bool IsGroupVisible
    {
        get
        {
            return Items?.Any() == true;
        }
        set
        {
            if (value)
            {
                if (IsGroupVisible)
                {
                    return;
                }

                var index = 0;
                _products?.ForEach((x) => InsertOnUI(index++, x));
            }
            else
            {
                if (!IsGroupVisible)
                {
                    return;
                }

                _products = Items.ToList();
                ClearOnUI();
            }
        }
    }

    /// <summary>
    /// Plain field; it raises no change notification through Set.
    /// </summary>
    public bool IsHeaderVisible
    {
        get => _isHeaderVisible;
        set
        {
            _isHeaderVisible = value;
        }
    }

    public ICommand TapCommand { get; set; }
}
