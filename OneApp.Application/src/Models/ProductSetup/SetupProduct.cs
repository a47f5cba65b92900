/*
 * Presents a BLE-connected audio product as a setup product whose Wi-Fi access goes through a
 * SetupWifiManager.
 */
using OneApp.Application.Managers.ProductSetup;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Setup;
using OneApp.SharedPlatforms.Interfaces.Ble;

namespace OneApp.Application.Models.ProductSetup;

public class SetupProduct(
    IBleConnectedAudioProduct bleConnectedAudioProduct,
    ITinyMessengerHub tinyMessenger,
    IDialogService dialogService) : ISetupProduct
{
    /// <summary>
    /// The manager is built once at construction, and every read returns that same instance.
    /// </summary>
    public IProductWifiManager Wifi { get; } = new SetupWifiManager(bleConnectedAudioProduct, tinyMessenger, dialogService);
}
