/*
 * Backs the bottom tab bar. It tracks the selected product's info for the bar's image, navigates
 * to the radio, music and control pages, and opens a product picker sheet. The picker lists
 * products grouped by location when homes are enabled locally and any locations exist, and shows a
 * flat product list otherwise. Changes to the selected product swap which ProductInfo is watched.
 * Updates to that info run ForceUpdateImageCommand, which the view assigns.
 */
using System.Linq;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Location;
using OneApp.Core.Models.Product;
using OneApp.Interfaces;
using OneApp.Utilities.Extensions;
using OneApp.ViewModels.ProductSelect;
using OneApp.Core.Models;

namespace OneApp.ViewModels.MasterPageComponents;

internal class BottomTabbarViewModel : ViewModelBase
{
    private ISheetManager _sheetManager;
    private readonly IAppServices _appServices;
    private readonly IAppManagers _appManagers;
    private ProductInfo _selectedProduct = null;
    private ProductImageType _productImageType;

    public BottomTabbarViewModel(ISheetManager sheetManager, IAppServices appServices, IAppManagers appManagers)
    {
        _sheetManager = sheetManager;
        _appServices = appServices;
        _appManagers = appManagers;

        DisplayProductSelect = new Command(DisplaySelectProductSheet);
        // The current selection is applied before the handler is subscribed, so SelectedProduct is
        // filled from the start. It is null when no product is selected.
        OnSelectedProductChanged(this, new EventArg<IProduct>(_appManagers.ProductManager.SelectedProduct));
        _appManagers.ProductManager.SelectedProductChanged += OnSelectedProductChanged;
    }

    /// <summary>
    /// Set from outside. While it is null, product info updates are ignored.
    /// </summary>
    public ICommand ForceUpdateImageCommand { get; set; }

    public ICommand DisplayProductSelect { get; }

    public ProductInfo SelectedProduct
    {
        get => _selectedProduct;
        set => Set(ref _selectedProduct, value);
    }

    public void NavigateToRadio()
    {
        _appServices.Navigation.NavigateToRadio();
    }

    public void NavigateToMusic()
    {
        _appServices.Navigation.Media.NavigateToMusic();
    }

    public void NavigateToControlPage()
    {
        // With at least one known product the user goes back to the main tab page. With none, the
        // new-product setup selector opens instead.
        if (_appManagers.ProductList.Products.Any())
        {
            // Use this method to make sure we return to an existing masterpage (Tabbar and player overlay)
            _appServices.Navigation.NavigateToMainTabNoHistory();
        }
        else
        {
            _appServices.Navigation.NavigateToNewProductSetupSelector();
        }
    }

    private async void DisplaySelectProductSheet()
    {
        // On tablets the sheet is never shown and the command does nothing.
        if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
        {
            return;
        }

        // When homes are not enabled locally the list is empty, which sends control to the flat
        // product sheet below.
        var locations = _appManagers.DeviceLocationManager.GetIsHomesEnabledLocally()
            ? _appManagers.DeviceLocationManager.GetAllDeviceLocationsWithGhostHome()
            : [];

        var abort = false;
        if (locations?.Any() == true)
        {
            // Ensure that zone items are synchronized with the current product list
            foreach (var l in locations)
            {
                // Only the first zone of each location is refreshed. Its Products list is rebuilt
                // from its serial numbers against the current product list.
                var mainZone = l.Zones.FirstOrDefault();
                if (mainZone != null)
                {
                    mainZone.Products = mainZone.ProductSerials
                        .Select(x => _appManagers.ProductList.ResolveBySerialNumber(x))
                        .ToList();
                }
            }

            abort = await _sheetManager.DisplayMyProductsLocationsSheetAsync(new MyProductsLocationsSheetViewModel(_appManagers,
                _appServices, _sheetManager, locations));
        }
        else
        {
            abort = await _sheetManager.DisplayMyProductsSheetAsync(new MyProductsSheetViewModel(_appManagers,
                _appServices, _sheetManager));
        }

        // A true result from either sheet leads to the product setup selector.
        if (abort)
        {
            _appServices.Navigation.NavigateToProductSetupSelector();
        }
    }

    private void SetProductImage(ProductInfo productInfo)
    {
        SelectedProduct = productInfo;
    }

    private void OnSelectedProductChanged(object sender, EventArg<IProduct> e)
    {
        // The handler is removed from the old ProductInfo before it is replaced. Otherwise updates
        // to a product that is no longer selected would still run the image command.
        if (SelectedProduct != null)
        {
            SelectedProduct.OnProductUpdated -= OnProductInfoChanged;
        }

        // A null event or product clears SelectedProduct, and the null check below then skips
        // subscribing.
        SetProductImage(e?.Data?.ProductInfo);

        if (SelectedProduct != null)
        {
            SelectedProduct.OnProductUpdated += OnProductInfoChanged;
        }
    }

    private void OnProductInfoChanged(object sender, ProductInfoEventArgs args)
    {
        ForceUpdateImageCommand?.TryExecute();
    }
}
