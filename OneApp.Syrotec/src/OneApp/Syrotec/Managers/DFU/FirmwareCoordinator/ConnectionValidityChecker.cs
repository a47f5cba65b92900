using OneApp.Syrotec.Models.SoftwareUpdate;
using OneApp.Core.Models.Ble;
using OneApp.SharedPortableAudio.Interfaces.Connection;

namespace OneApp.Syrotec.Managers.DFU.FirmwareCoordinator;

/// <summary>
/// Ends a firmware transfer whose product is no longer connected, so no more data goes out to a
/// link that has dropped.
/// </summary>
internal class ConnectionValidityChecker
{
    public void FailConnectionIfNeedBe(IPortableProductConnector productConnector)
    {
        if (productConnector.ConnectedBleProduct?.DeviceState != DeviceConnectionState.Connected)
        {
            throw new BaldwinFirmwareUpgradeException("The product disconnected during the firmware transfer");
        }
    }
}
