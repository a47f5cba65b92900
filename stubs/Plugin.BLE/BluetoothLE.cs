// Stand-in for Plugin.BLE (not served): the phone's radio. It has no hardware behind it: it starts
// On and its state changes only through PeripheralRegistry.SetRadioState.
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;

namespace Plugin.BLE;

internal sealed class BluetoothLE : IBluetoothLE
{
    private readonly object _lock = new();

    public BluetoothLE()
    {
        BleAdapter = new Adapter(this);
    }

    public event EventHandler<BluetoothStateChangedArgs> StateChanged;

    public BluetoothState State { get; private set; } = BluetoothState.On;

    public bool IsAvailable => State != BluetoothState.Unavailable;

    public bool IsOn => State == BluetoothState.On;

    public IAdapter Adapter => BleAdapter;

    internal Adapter BleAdapter { get; }

    /// <summary>
    /// Leaving On stops a running scan and drops every connection, as a radio turned off does.
    /// </summary>
    internal void SetState(BluetoothState newState)
    {
        BluetoothState oldState;
        lock (_lock)
        {
            oldState = State;
            if (oldState == newState) return;
            State = newState;
        }

        if (newState != BluetoothState.On)
        {
            BleAdapter.OnRadioOff();
        }

        StateChanged?.Invoke(this, new BluetoothStateChangedArgs(oldState, newState));
    }
}
