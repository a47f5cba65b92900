/*
 * Declares a single contract through which callers reach the product's ownership step and its
 * Syrotec feature managers.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.SharedPlatforms.Interfaces;
using OneApp.SharedPlatforms.Interfaces.Software;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Syrotec.Managers.Location;
using OneApp.Syrotec.Managers.Case;
using OneApp.Syrotec.Managers.DeviceInfo;
using OneApp.Syrotec.Utilities.HeadTracking;

namespace OneApp.Syrotec.Interfaces
{
    /// <summary>
    /// This combines the Baldwin ownership flow with the portable product contract. Each property
    /// exposes one feature manager of the connected product.
    /// </summary>
    public interface ISyrotecProduct : IBaldwinProduct, IPortableProduct
    {
        /// <summary>
        /// IProductCase exposes a separate manager of this same type for the case.
        /// </summary>
        ISyrotecBackgroundSoftwareUpdateManager SyrotecBackgroundSoftwareUpdate { get; }
        ISyrotecKeepAliveManager SyrotecKeepAliveManager { get; }
        /// <summary>
        /// Check IsSupported, and call UpdateDeviceListAsync when NeedsListUpdate is true, before
        /// relying on its device lists.
        /// </summary>
        ISyrotecBluetoothDeviceManager SyrotecBluetoothDevicesManager { get; }
        ISyrotecCasePairingManager SyrotecCasePairingManager { get; }
        ISyrotecProductCaseManager SyrotecProductCaseManager { get; }
        /// <summary>
        /// Pass isUserAction as true only for checks the user asked for.
        /// </summary>
        ISyrotecAuthenticityInfoManager SyrotecAuthInfoManager { get; }
        ISyrotecProductSpatialAudioManager SyrotecSpatialAudio { get; }
        ISyrotecEarbudPlacementManager SyrotecEarbudPlacementManager { get; }
    }
}
