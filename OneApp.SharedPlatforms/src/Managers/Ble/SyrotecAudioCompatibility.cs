using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Ble.Characteristics.Advertisement;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPlatforms.Managers.Ble;

/// <summary>
/// Baldwin (Syrotec) audio products: the brand's AD tag with a Baldwin product ID.
/// </summary>
public class SyrotecAudioCompatibility : ICompatibleDeviceManager
{
    public bool IsBluetoothEnabledByUser => true;

    public bool ReadAdvertisementRecords(IDevice device)
    {
        return new IsSyrotecCompatibleDeviceProperty(device).Read();
    }
}
