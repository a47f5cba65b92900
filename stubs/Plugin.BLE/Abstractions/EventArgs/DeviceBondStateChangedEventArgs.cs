// Stand-in for Plugin.BLE (not served): a peripheral's bond state changed.
using Plugin.BLE.Abstractions.Contracts;

namespace Plugin.BLE.Abstractions.EventArgs;

public class DeviceBondStateChangedEventArgs : System.EventArgs
{
    public IDevice Device { get; set; }

    public DeviceBondState State { get; set; }
}
