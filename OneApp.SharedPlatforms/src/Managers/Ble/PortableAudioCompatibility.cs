using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Ble.Characteristics.Advertisement;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPlatforms.Managers.Ble;

/// <summary>
/// Play portable audio products: the brand's AD tag with a Play product ID.
/// </summary>
public class PortableAudioCompatibility : ICompatibleDeviceManager
{
    public bool IsBluetoothEnabledByUser => true;

    public bool ReadAdvertisementRecords(IDevice device)
    {
        return new IsCompatibleDeviceProperty(device).Read();
    }
}
