/*
 * Immutable snapshot of one Bluetooth history entry that derives both connection and playback
 * state from a single status value and supplies display and debug names.
 */
using OneApp.Core.Models.Product.DeviceHistory;
using OneApp.Strings;

namespace OneApp.Syrotec.Api.BluetoothManagement;

public class SyrotecBluetoothManagementDevice
{
    private readonly DeviceHistoryStatusEnum _status;
    private readonly SyrotecBluetoothManagementDeviceClassEnum _deviceClass;

    public SyrotecBluetoothManagementDevice(int index, string name, uint connectionTime, DeviceHistoryStatusEnum status, SyrotecBluetoothManagementDeviceClassEnum deviceClass)
    {
        Index = index;
        Name = name;
        ConnectionTime = connectionTime;
        _status = status;
        _deviceClass = deviceClass;
    }

    public int Index { get; }

    public string Name { get; }

    /// <summary>
    /// Playing counts as connected, so IsPlaying being true always implies IsConnected is true.
    /// </summary>
    public bool IsConnected => _status is DeviceHistoryStatusEnum.Connected or DeviceHistoryStatusEnum.Playing;
    public bool IsPlaying => _status is DeviceHistoryStatusEnum.Playing;

    public uint ConnectionTime { get; }

    /// <summary>
    /// Null or empty names fall back to the localized unknown-device text.
    /// </summary>
    public string GetNameOrFallback()
    {
        if (string.IsNullOrEmpty(Name))
        {
            return FeatureResources.GeneralUnknownDevice;
        }
        return Name;
    }

    public string DebugString
    {
        get
        {
            var name = string.IsNullOrEmpty(Name) ? "no name" : Name;
            // Example: index 2, an empty name, status Playing and time 30 give "index=2, name=no
            // name, IsConnected: True (30) IsPlaying True".
            return $"index={Index}, name={name}, IsConnected: {IsConnected} ({ConnectionTime}) IsPlaying {IsPlaying}";
        }
    }
}
