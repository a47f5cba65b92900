using OneApp.Core.Models.DeviceInfo;
using OneApp.Services.Bluetooth;
using Plugin.BLE.Abstractions.EventArgs;

namespace OneApp.SharedPortableAudio.Services.Bluetooth;

/// <summary>
/// Maps error text to BleErrorsEnum by substring matching. Null, empty or unrecognised text always
/// yields Generic.
/// </summary>
public static class BleErrorInterpreter
{
    public static BleErrorsEnum InterpretBleError(PlatformType platformType, DeviceErrorEventArgs deviceErrorEventArgs)
    {
        // Every platform other than iOS uses the Android rules.
        return platformType == PlatformType.iOS
            ? InterpretBleErrorForIos(deviceErrorEventArgs.ErrorMessage)
            : InterpretBleErrorForAndroid(deviceErrorEventArgs.ErrorMessage);
    }

    public static BleErrorsEnum InterpretBleError(PlatformType platformType, Exception exception)
    {
        return platformType == PlatformType.iOS
            ? InterpretBleErrorForIos(exception.Message)
            : InterpretBleErrorForAndroid(exception.Message);
    }

    private static BleErrorsEnum InterpretBleErrorForIos(string errorMessage)
    {
        if (string.IsNullOrEmpty(errorMessage))
        {
            return BleErrorsEnum.Generic;
        }

        // Code=14 and Code=15 count only when a CoreBluetooth error domain is also in the message.
        var hasCbError = errorMessage.Contains(
                             "CBErrorDomain",
                             StringComparison.CurrentCultureIgnoreCase)
                         || errorMessage.Contains(
                             "CBATTErrorDomain",
                             StringComparison.CurrentCultureIgnoreCase);

        // We're looking for CBErrorDomain (only on iOS)
        if (!hasCbError)
        {
            return BleErrorsEnum.Generic;
        }

        // CBATTErrorDomain Code=14/CBATTErrorDomain Code=15
        // These error codes indicate a possible peer pairing issue. iOS will cache this information, so a reset is needed on iOS device and product.
        return errorMessage.Contains("Code=14", StringComparison.CurrentCultureIgnoreCase)
               || errorMessage.Contains("Code=15", StringComparison.CurrentCultureIgnoreCase)
            ? BleErrorsEnum.MissingPeerPairingInformation
            : BleErrorsEnum.Generic;
    }

    private static BleErrorsEnum InterpretBleErrorForAndroid(string errorMessage)
    {
        if (string.IsNullOrEmpty(errorMessage))
        {
            return BleErrorsEnum.Generic;
        }

        // We're looking for GattCallback error: 147 (indication of timeout)
        var hasGattError = errorMessage.Contains("147", StringComparison.CurrentCultureIgnoreCase) &&
                           errorMessage.Contains("GattCallback error", StringComparison.CurrentCultureIgnoreCase);

        // We're looking for GattCallback error: ConnectionTimeout (only on Android)
        var hasConnectionTimeout = errorMessage.Contains(
            "GattCallback error: ConnectionTimeout",
            StringComparison.CurrentCultureIgnoreCase);

        // Check for GATT 147 error OR explicit connection timeout
        return (hasGattError || hasConnectionTimeout)
            ? BleErrorsEnum.ConnectionTimeout
            : BleErrorsEnum.Generic;
    }
}
