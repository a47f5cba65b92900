using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Location;
using OneApp.Interfaces;

namespace OneApp.ViewModels.ProductSelect;

/// <summary>
/// The product list beside the tablet's product control page: the products sheet kept open. With
/// homes enabled it shows one home at a time as the homes sheet does; without, every product that
/// can be shown on the home page, in home-view order. The plus opens the product setup selector.
/// </summary>
public class MyProductListTabletViewModel : MyProductsLocationsSheetViewModel
{
    private readonly IAppManagers _appManagers;

    public MyProductListTabletViewModel(IAppManagers appManagers, IAppServices appServices, ISheetManager sheetManager)
        : base(appManagers, appServices, sheetManager, GetSavedLocations(appManagers))
    {
        _appManagers = appManagers;
        HomesEnabled = appManagers.DeviceLocationManager.GetIsHomesEnabledLocally();
        NavigateToAddProduct = new RelayCommand(appServices.Navigation.NavigateToProductSetupSelector);

        Opened();
        if (!HomesEnabled)
        {
            LoadAllProducts();
        }
    }

    public bool HomesEnabled { get; }

    public ICommand NavigateToAddProduct { get; }

    /// <summary>
    /// Null without homes; otherwise the homes with the products of each main zone resolved from
    /// the product list, as the tab bar does before showing the homes sheet.
    /// </summary>
    private static List<LocationItem> GetSavedLocations(IAppManagers appManagers)
    {
        if (!appManagers.DeviceLocationManager.GetIsHomesEnabledLocally())
        {
            return null;
        }

        var locations = appManagers.DeviceLocationManager.GetAllDeviceLocationsWithGhostHome();
        foreach (var mainZone in locations.Select(l => l.Zones?.FirstOrDefault()).Where(z => z?.ProductSerials != null))
        {
            mainZone.Products = mainZone.ProductSerials.Select(x => appManagers.ProductList.ResolveBySerialNumber(x)).ToList();
        }

        return locations;
    }

    private void LoadAllProducts()
    {
        foreach (var product in _appManagers.ProductList.Products.Where(x => !x.IsPortableProduct && x.CanBeShownOnHomePage).OrderBy(x => x.ProductInfo.HomeViewSortIndex))
        {
            AddProductToBeShown(product);
        }

        LoadBluetoothProducts();
        ProductsToShow.ForEach(x => x.Load());
    }
}
