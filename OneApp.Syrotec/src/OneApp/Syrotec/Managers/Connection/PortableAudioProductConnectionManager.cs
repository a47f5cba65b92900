/*
 * Connection manager for one product picked out by serial number. It hands the discovery manager,
 * device information, BLE handle and managers callback to PortableConnectionManagerBase, with an
 * owner label built from the serial. It gives that base two hooks: a lookup of the discovered
 * product with this serial, and removal of the product from the discovery list when its device
 * disconnects.
 */
using OneApp.Core.Models.DeviceInfo;
using OneApp.Logging;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using Plugin.BLE.Abstractions.Contracts;
using System;
using System.Linq;

namespace OneApp.Syrotec.Managers.Connection;

/// <summary>
/// This class is responible for connecting to a product
/// - which comprises:
///     - connecting
///     - discovering services and characteristics
///     - discovering additional services and characteristics
///     - supplying those to the managers
///     - performing initial reads
/// </summary>
public class PortableAudioProductConnectionManager : PortableConnectionManagerBase
{
    #region VARIABLES

    private readonly string _productSerial;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("PortableAudioProductConnectionManager");

    #endregion VARIABLES




    #region CONSTRUCTOR

    public PortableAudioProductConnectionManager(
    IBleDiscoveryManager bleDiscoveryManager,
        CoreDeviceInformation deviceInformation,
        IBluetoothLE ble,
        string productSerial,
        Action supplyManagersWithBleProductCallback
    ) : base(bleDiscoveryManager, deviceInformation, ble, supplyManagersWithBleProductCallback,
        $"product={productSerial}")
    {
        // Kept for the lookup in GetDiscoveredProductIfAny, which matches on Serial exactly.
        _productSerial = productSerial;
    }

    #endregion CONSTRUCTOR




    protected override IBleProduct GetDiscoveredProductIfAny()
    {
        // Returns the first discovered product whose Serial equals the stored serial, or null when
        // none has been discovered yet.
        IBleProduct bleProduct = BleDiscoveryManager.AllDiscoveredProducts
            .FirstOrDefault(x => x.Serial == _productSerial);

        return bleProduct;
    }

    protected override void OnDeviceDisconnected(IDevice device, bool isIntentionally)
    {
        // Removes the product whether or not the disconnect was intentional. The key is the
        // device's serial plus the product identifier from its manufacturer data.
        BleDiscoveryManager.RemoveProduct(device.GetSerial(), device.GetManufactorData().ProductIdentifier);
    }
}
