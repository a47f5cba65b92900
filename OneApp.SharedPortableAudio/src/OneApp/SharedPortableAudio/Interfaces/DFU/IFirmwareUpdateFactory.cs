/*
 * Builds the managers for a firmware update on a given product: check managers, including one for
 * the Syrotec case, a foreground update manager bound to a BLE audio product and connector, and a
 * background one that reports progress through the callback.
 */
using OneApp.Core.Models.Product;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio.Interfaces.Connection;

namespace OneApp.SharedPortableAudio.Interfaces.DFU;

public interface IFirmwareUpdateFactory
{
    IFirmwareUpdateCheckManager GetUpdateCheckManager(ProductInfo productInfo);

    IFirmwareUpdateCheckManager GetSyrotecCaseFirmwareUpdateCheckManager();

    IPortableFirmwareUpdateManager GetUpdateManager(ProductInfo productInfo, IBlePortableAudioProduct blePortableAudioProduct, IPortableProductConnector productConnector);

    IBackgroundFirmwareUpdateManager GetBackgroundFirmwareUpdateManager(ProductInfo productInfo, IBleProduct bleProduct, IPortableProductConnector productConnector, Action<BackgroundSoftwareUpdateProgressInfo> progressCallback);
}
