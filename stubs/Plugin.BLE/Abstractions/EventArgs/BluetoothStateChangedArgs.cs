// Stand-in for Plugin.BLE (not served): the radio went from one state to another.
using Plugin.BLE.Abstractions.Contracts;

namespace Plugin.BLE.Abstractions.EventArgs;

public class BluetoothStateChangedArgs : System.EventArgs
{
    public BluetoothStateChangedArgs(BluetoothState oldState, BluetoothState newState)
    {
        OldState = oldState;
        NewState = newState;
    }

    public BluetoothState OldState { get; }

    public BluetoothState NewState { get; }
}
