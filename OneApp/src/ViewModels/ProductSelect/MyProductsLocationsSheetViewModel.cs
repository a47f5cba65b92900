/*
 * Shows the products of one saved home location in a sheet. When there is more than one home, the
 * user can switch between them through a context menu. A separate list holds offline Bluetooth
 * products. Opening picks the location flagged IsSelected and fills ProductsToShow zone by zone;
 * switching clears and refills it, and each fill unloads the old cells and loads the new ones.
 * Connect and disconnect callbacks from the base class move cells in and out of
 * OfflineBluetoothProducts and keep HasOfflineBluetoothProducts in step with its count.
 */
using CommunityToolkit.Mvvm.Input;
using FFImageLoading.Helpers;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using OneApp.Interfaces;
using OneApp.Controls.ViewModels.ContextMenu;
using OneApp.Core.Models.Location;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Common;
using OneApp.Core.Models.Common;
using OneApp.Core.Extensions;
using Microsoft.Maui.Graphics;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core;
using OneApp.ViewModels.ProductSelect;

namespace OneApp.ViewModels.ProductSelect;

public class MyProductsLocationsSheetViewModel : MyProductsLocationBaseSheetViewModel
{
    /// <summary>
    /// A location whose Id equals this value has its zone products filtered against the online
    /// Bluetooth products in SetProductsFromLocation.
    /// </summary>
    private const string BluetoothIdNName = "bluetooth";
    private List<LocationItem> _savedLocations;
    /// <summary>
    /// Location whose products are listed now. SelectLocation compares against it by reference, and
    /// the context menu checks the entry whose Id matches it.
    /// </summary>
    private LocationItem _selectedLocation;
    private readonly IContextMenuManager _contextMenuManager;
    private readonly IAppManagers _appManagers;
    private readonly ISheetManager _sheetManager;
    private LocationItem _bluetoothLocation;
    private LocationActionCellViewModel _bluetoothCellViewModel;
    private bool _hasOfflineBluetoothProducts;
    public DispatchedObservableCollection<MyProductCellViewModel> OfflineBluetoothProducts { get; } = new();

    public MyProductsLocationsSheetViewModel(IAppManagers appManagers, IAppServices appServices, ISheetManager sheetManager, List<LocationItem> savedLocations) : base(appManagers, appServices, sheetManager)
    {
        _contextMenuManager = ServiceHelper.GetService<IContextMenuManager>();
        _savedLocations = savedLocations;
        _appManagers = appManagers;
        _sheetManager = sheetManager;
        Locations = new DispatchedObservableCollection<LocationActionCellViewModel>();
    }

    public DispatchedObservableCollection<LocationActionCellViewModel> Locations { get; }

    public bool HasOfflineBluetoothProducts
    {
        get => _hasOfflineBluetoothProducts;
        set => Set(ref _hasOfflineBluetoothProducts, value);
    }

    protected override void OnOpened()
    {
        LoadLocation();
    }

    protected override void OnClosed()
    {
        ProductsToShow.ForEach(x => x.Unload());
    }

    /// <summary>
    /// Does nothing when no saved locations were passed in. If no location is flagged IsSelected,
    /// the location is null, no products are added and the home name becomes empty.
    /// HasMoreThanOneHome gates the menu in OnHomesLabelTappedAsync.
    /// </summary>
    public void LoadLocation()
    {
        if (_savedLocations != null)
        {
            var currentHomeLocation = _savedLocations.FirstOrDefault(x => x.IsSelected);
            SetProductsFromLocation(currentHomeLocation);
            SelectedHomeName = currentHomeLocation?.Name ?? string.Empty;
            LoadBluetoothProducts();
            HasMoreThanOneHome = _savedLocations.Count > 1;
        }
    }

    /// <summary>
    /// Each disconnected product gets a cell in the offline list before the base class handles the
    /// full set, and the flag is then recomputed from the list count.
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
    /// Returns at once when there is only one home or none. Each saved location becomes a menu
    /// entry carrying its Id, checked when that Id matches the current location. A picked entry
    /// with a non-null Id switches the list.
    /// </summary>
    protected override async Task OnHomesLabelTappedAsync(Rect? rect)
    {
        if (!HasMoreThanOneHome)
        {
            return;
        }

        var contextMenuItems = new List<ContextMenuItemViewModel>();

        foreach (LocationItem location in _savedLocations)
        {
            contextMenuItems.Add(new ContextMenuItemViewModel(
                text: location.Name,
                command: new RelayCommand<string>(SelectLocation),
                commandParameter: location.Id,
                identificationObject: location,
                isSelected: location.Id == _selectedLocation?.Id)
            );
        }

        var contextMenu = new ContextMenuModel(contextMenuItems);
        var result = await _contextMenuManager.DisplayContextMenuAsync(contextMenu, rect);

        if (result?.IdentificationObject is LocationItem selectedLocation && selectedLocation.Id != null)
        {
            SelectLocation(selectedLocation.Id);
        }

        base.OnHomesLabelTappedAsync(rect);
    }

    protected override void AddOnlineBluetoothProduct(IProduct product)
    {
        base.AddOnlineBluetoothProduct(product);
        // Cells are matched on ProductInfo with ==. When a product comes online, its offline cell
        // is dropped and the flag is recomputed.
        var productCell = OfflineBluetoothProducts.FirstOrDefault(x => x.ProductInfo == product.ProductInfo);
        if (productCell != null)
        {
            OfflineBluetoothProducts.RemoveOnUI(productCell);
            CheckIfAnyOfflineBluetoothProducts();
        }
    }

    protected override void RemoveOnlineBluetoothProduct(IProduct product)
    {
        base.RemoveOnlineBluetoothProduct(product);

        // Adds an offline cell only if none with the same ProductInfo exists, so repeated
        // disconnects do not duplicate it. The flag is set true directly, since the list now holds
        // at least this cell.
        if (OfflineBluetoothProducts.FirstOrDefault(x => x.ProductInfo == product.ProductInfo) == null)
        {
            HasOfflineBluetoothProducts = true;
            OfflineBluetoothProducts.AddOnUI((MyProductCellViewModel)CreateCell(product));
        }
    }

    private void SelectLocation(string id)
    {
        // Returns when the match is the current location, which also covers a missing Id while
        // nothing is selected. Otherwise an Id that is not found clears the home name, but
        // UpdateList then leaves the list as it was.
        var locationItem = _savedLocations.FirstOrDefault(x => x.Id?.Equals(id) == true);
        if (_selectedLocation == locationItem)
        {
            return;
        }

        SelectedHomeName = locationItem?.Name ?? string.Empty;
        UpdateList(locationItem);
    }

    private void UpdateList(LocationItem locationItem)
    {
        if (locationItem is not null)
        {
            ProductsToShow.ClearOnUI();
            SetProductsFromLocation(locationItem);
        }
    }

    /// <summary>
    /// With a null or zone-less location, only the unload and reload of the existing cells happen.
    /// For the Bluetooth location, each zone's products whose ProductInfo matches an online
    /// Bluetooth product are removed before cells are added.
    /// </summary>
    private void SetProductsFromLocation(LocationItem location)
    {
        _selectedLocation = location;
        ProductsToShow.ForEach(x => x.Unload());

        if (location?.Zones != null)
        {
            foreach (var zone in location.Zones)
            {
                var products = zone.Products.ToList();

                if (location?.Id == BluetoothIdNName)
                {
                    foreach (var product in OnlineBluetoothProducts)
                    {
                        products?.RemoveAll(x => x.ProductInfo == product.ProductInfo);
                    }
                }

                if (products != null)
                {
                    foreach (var product in products)
                    {
                        AddProductToBeShown(product);
                    }
                }
            }

        }

        ProductsToShow.ForEach(x => x.Load());
    }

    private void CheckIfAnyOfflineBluetoothProducts()
    {
        HasOfflineBluetoothProducts = OfflineBluetoothProducts.Count > 0;
    }
}
