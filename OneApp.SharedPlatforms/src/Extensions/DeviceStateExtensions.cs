using OneApp.Core.Models.Ble;
using Plugin.BLE.Abstractions;

namespace OneApp.SharedPlatforms.Extensions;

public static class DeviceStateExtensions
{
    public static DeviceConnectionState ToDeviceConnectionState(this DeviceState state) => state switch
    {
        DeviceState.Connected => DeviceConnectionState.Connected,
        DeviceState.Connecting => DeviceConnectionState.Connecting,
        _ => DeviceConnectionState.Disconnected,
    };
}
