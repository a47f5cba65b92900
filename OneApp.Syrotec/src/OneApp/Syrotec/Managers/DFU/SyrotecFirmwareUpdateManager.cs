/*
 * Plugs a BLE product into the shared upgrade sequence. The base class validates the firmware and
 * then calls the connection step here. Only when that step returns true does it ask the product
 * for the coordinator whose progress it relays.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.DFU;
using OneApp.Syrotec.Managers.DFU.Shared;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.Utilities.Extensions;

namespace OneApp.Syrotec.Managers.DFU;

/// <summary>
/// BLE-specific manager. It supplies the connection step and the coordinator for the shared upgrade
/// sequence.
/// </summary>
public class SyrotecFirmwareUpdateManager : SyrotecFirmwareUpdateManagerBase, IPortableFirmwareUpdateManager
{
    /// <summary>
    /// The base class stores the same product and connector in private fields, so this class keeps
    /// its own references for the connection step and the coordinator lookup.
    /// </summary>
    private readonly SyrotecPortableAudioProduct _blePortableAudioProduct;
    private readonly IPortableProductConnector _productConnector;

    public SyrotecFirmwareUpdateManager(SyrotecPortableAudioProduct blePortableAudioProduct, IPortableProductConnector productConnector, IABToggleManager abToggleManager)
        : base(productConnector, abToggleManager, blePortableAudioProduct, "audioProduct")
    {
        _blePortableAudioProduct = blePortableAudioProduct;
        _productConnector = productConnector;
    }

    protected override async Task<bool> PerformConnectionProcessAsync(CancellationToken cancellationToken)
    {
        Unfinished.Maintenance.TODO("We are ble connected, but might be badly BLE connected - not bonded?");
        // Skips connecting when BLE is already up. Otherwise it waits up to ten seconds for the
        // connect result.
        if (_blePortableAudioProduct.IsBleConnected ||
            await _productConnector.ConnectToBleProduct(_blePortableAudioProduct, ref cancellationToken).WaitWithTimeoutAsync(x => x, PortableAudioConnectionTimeouts.ConnectionTimeOut10Seconds))
        {
            return true;
        }

        // A false result makes the base sequence return without creating a coordinator or
        // reporting any state change.
        return false;
    }

    protected override FirmwareUpgradeCoordinator GetFirmwareUpgradeCoordinator(ISyrotecFirmwareMetadata firmwareMetadata, IPortableProductConnector productConnector, IABToggleManager abToggleManager)
    {
        // The product builds the coordinator. A null result ends the base sequence without an
        // upgrade.
        return _blePortableAudioProduct.GetFirmwareUpgradeCoordinator(firmwareMetadata, productConnector, abToggleManager);
    }
}
