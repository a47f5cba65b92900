// Stand-in for Plugin.BLE (not served): the entry point the app reads the radio through.
using Plugin.BLE.Abstractions.Contracts;

namespace Plugin.BLE;

public static class CrossBluetoothLE
{
    internal static BluetoothLE Instance { get; } = new BluetoothLE();

    public static IBluetoothLE Current => Instance;
}
