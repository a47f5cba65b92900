/*
 * Decides whether a product setup may begin by running a fixed sequence of checks against injected
 * device, network and location services. Wi-Fi for network-connected categories comes first, then
 * Bluetooth and Android location on real devices, then a restriction on legacy software. The first
 * failing check ends the sequence with false; true means every applicable check passed.
 */
namespace OneApp.Application.Providers.ProductSetup;

using OneApp.Core.Enumerations;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Managers;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.Product;
using OneApp.Strings;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using ProductSoftware = OneApp.Core.Models.Product.ProductSoftware;
using ProductCategory = OneApp.Core.Models.Product.ProductCategory;


/// <summary>
/// This class provides actions to check if the user has right permissions and settings before commencing a setup
/// </summary>
public class SetupPrerequisitesVerifier : ISetupPrerequisitesVerifier
{
    private readonly IAppManagers                  _appManagers;
    private readonly IDialogService                _dialogService;
    private readonly IDeviceService                _deviceService;
    private readonly IProductDiscoveryManager      _productDiscoveryManager;
    private readonly CoreDeviceInformation         _deviceInformation;
    private readonly INetworkPlatformAdapter       _networkPlatformAdapter;
    private readonly IAppLocationManager           _locationManager;


    public SetupPrerequisitesVerifier(IAppManagers appManagers, IDialogService dialogService, IDeviceService deviceService,
        IProductDiscoveryManager productDiscoveryManager,
        CoreDeviceInformation deviceInformation, INetworkPlatformAdapter networkPlatformAdapter,
        IAppLocationManager locationManager)
    {
        _appManagers = appManagers;
        _dialogService = dialogService;
        _deviceService = deviceService;
        _productDiscoveryManager = productDiscoveryManager;
        _deviceInformation = deviceInformation;
        _networkPlatformAdapter = networkPlatformAdapter;
        _locationManager = locationManager;
    }

    /// <inheritdoc />
    public async Task<bool> CheckSetupPrerequisitesAsync(ProductType productType)
    {
        // "These products can pair to the phone only when connected to the same network as the device"
        // So if the user is not on wifi, prompt them to connect to wifi
        if (ShouldShowWifiDialog(productType.ProductCategory))
        {
            // The dialog is awaited before returning, so the caller only gets false after the user
            // dismisses it.
            await _dialogService.ShowMessageAsync(FeatureResources.ProductSelectNoWifiDialogBody,
                FeatureResources.ProductSelectNoWifiDialogHeader, FeatureResources.ProductSelectorButtonOk);
            return false;
        }

        Unfinished.Permissions.TODO(
            "CLOUD-1293: We can add bluetooth product without WIFI, and wifi products without BLE...?");

        // When IsRealDevice is false, Bluetooth and location are never checked.
        if (_deviceService.IsRealDevice)
        {
            // Only a true result from the helper blocks setup; false lets the checks continue.
            if (await _productDiscoveryManager.PromptIfBluetoothIsOffAsync())
            {
                return false;
            }

            if (_deviceInformation.PlatformType == PlatformType.Android)
            {
                // Location is only checked on Android; other platforms skip this prompt.
                if (await _locationManager.PromptIfLocationIsOffAsync())
                {
                    return false;
                }
            }
        }

        // All three conditions must hold: legacy software, an internal build and iOS; otherwise
        // setup is allowed.
        if (productType.ProductSoftware == ProductSoftware.Legacy && StaticBuildTypeManager.IsInternal && _deviceInformation.PlatformType == PlatformType.iOS)
        {
            await _dialogService.ShowMessageAsync("Legacy setup is not supported in AppCenter app builds. Please use Testflight or Live version", "Not supported", "Ok");
            return false;
        }

        return true;
    }

    private bool ShouldShowWifiDialog(ProductCategory productCategory)
    {
        // The pattern binds tighter than &&, so Wi-Fi matters only for these four categories: a
        // Soundbar off Wi-Fi gives true, a Speaker on Wi-Fi gives false, and any other category
        // gives false.
        return productCategory is ProductCategory.Speaker or ProductCategory.Tv or ProductCategory.Amp or ProductCategory.Soundbar
                && !_networkPlatformAdapter.IsOnWifi;
    }
}
