// Stand-in for Plugin.BLE (not served): the pairing (bond) state of a peripheral.
namespace Plugin.BLE.Abstractions;

public enum DeviceBondState
{
    NotBonded,
    Bonding,
    Bonded,
    NotSupported
}
