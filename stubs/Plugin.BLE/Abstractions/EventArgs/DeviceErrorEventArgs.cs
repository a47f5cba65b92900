// Stand-in for Plugin.BLE (not served): a failed or lost connection and why.
namespace Plugin.BLE.Abstractions.EventArgs;

public class DeviceErrorEventArgs : DeviceEventArgs
{
    public string ErrorMessage { get; set; }
}
