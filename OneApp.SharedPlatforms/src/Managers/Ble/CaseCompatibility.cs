using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Extensions;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPlatforms.Managers.Ble;

/// <summary>
/// Charging cases: a charging case code as the advertised product identifier.
/// </summary>
public class CaseCompatibility : ICompatibleDeviceManager
{
    public bool IsBluetoothEnabledByUser => true;

    public bool ReadAdvertisementRecords(IDevice device)
    {
        return device.IsCase();
    }
}
