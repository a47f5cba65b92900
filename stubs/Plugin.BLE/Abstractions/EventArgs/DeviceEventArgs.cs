// Stand-in for Plugin.BLE (not served): an adapter event about one peripheral.
using Plugin.BLE.Abstractions.Contracts;

namespace Plugin.BLE.Abstractions.EventArgs;

public class DeviceEventArgs : System.EventArgs
{
    public IDevice Device { get; set; }
}
