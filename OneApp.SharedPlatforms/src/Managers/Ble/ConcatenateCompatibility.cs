using OneApp.SharedPlatforms.Interfaces.Ble;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPlatforms.Managers.Ble;

/// <summary>
/// A device is supported when any of the given compatibility sets supports it.
/// </summary>
public class ConcatenateCompatibility : ICompatibleDeviceManager
{
    private readonly ICompatibleDeviceManager[] _compatibilities;

    public ConcatenateCompatibility(params ICompatibleDeviceManager[] compatibilities)
    {
        _compatibilities = compatibilities;
    }

    /// <summary>
    /// Scanning is on unless the user turns Bluetooth off in the app.
    /// </summary>
    public bool IsBluetoothEnabledByUser { get; set; } = true;

    public bool ReadAdvertisementRecords(IDevice device)
    {
        return _compatibilities.Any(compatibility => compatibility.ReadAdvertisementRecords(device));
    }
}
