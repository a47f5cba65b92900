using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Extensions;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPlatforms.Managers.Ble;

/// <summary>
/// Connected audio products: the brand's AD tag followed by a type number.
/// </summary>
public class ConnectedAudioCompatibility : ICompatibleDeviceManager
{
    public bool IsBluetoothEnabledByUser => true;

    public bool ReadAdvertisementRecords(IDevice device)
    {
        return device?.GetTypeNumber() != null;
    }
}
