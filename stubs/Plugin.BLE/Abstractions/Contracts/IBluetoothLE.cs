// Stand-in for Plugin.BLE (not served): the phone's Bluetooth LE radio and its adapter.
using Plugin.BLE.Abstractions.EventArgs;

namespace Plugin.BLE.Abstractions.Contracts;

public interface IBluetoothLE
{
    event EventHandler<BluetoothStateChangedArgs> StateChanged;

    BluetoothState State { get; }

    bool IsAvailable { get; }

    bool IsOn { get; }

    IAdapter Adapter { get; }
}
