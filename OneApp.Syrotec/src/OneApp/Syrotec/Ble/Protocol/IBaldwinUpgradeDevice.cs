/*
 * Device-side view needed for a firmware upgrade: it exposes the control and data characteristics,
 * raises upgrade errors as events and builds a background upgrade coordinator from firmware
 * metadata, a connector and toggles.
 */
using OneApp.Syrotec.DFU;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.SharedPortableAudio.Interfaces.Connection;

namespace OneApp.Syrotec.Ble.Protocol;

internal interface IBaldwinUpgradeDevice
{
    event EventHandler<upgradeErrorIndt>? UpgradeError;
    BaldwinControlCharacteristic GetControlCharacteristic();
    BaldwinDataCharacteristic GetDataCharacteristic();
    BackgroundFirmwareUpgradeCoordinator CreateBackgroundFirmwareUpgradeCoordinator(ISyrotecFirmwareMetadata firmwareMetadata, IPortableProductConnector productConnector, IABToggleManager abToggleManager);
}
