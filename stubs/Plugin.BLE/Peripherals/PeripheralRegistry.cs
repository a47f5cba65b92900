// Part of the Plugin.BLE stand-in, not of the package: where device stand-ins put their
// peripherals in (and out of) the phone radio's range, and turn the radio on or off.
using Plugin.BLE.Abstractions.Contracts;

namespace Plugin.BLE.Peripherals;

public static class PeripheralRegistry
{
    /// <summary>The peripheral comes into range: scans see it while it advertises, and it can be connected.</summary>
    public static void Register(Peripheral peripheral)
    {
        ArgumentNullException.ThrowIfNull(peripheral);
        CrossBluetoothLE.Instance.BleAdapter.Register(peripheral);
    }

    /// <summary>The peripheral leaves range; a connection to it is lost.</summary>
    public static void Unregister(Peripheral peripheral)
    {
        ArgumentNullException.ThrowIfNull(peripheral);
        CrossBluetoothLE.Instance.BleAdapter.Unregister(peripheral);
    }

    public static void SetRadioState(BluetoothState state)
    {
        CrossBluetoothLE.Instance.SetState(state);
    }
}
