/*
 * Pool of BLE connections with a count and a remaining capacity; connections are added, removed or
 * looked up by a UUID string, and the pool is told when Bluetooth is deactivated.
 */
using OneApp.SharedPlatforms.Helpers.Connection;

namespace OneApp.SharedPlatforms.Interfaces.Ble;

public interface IConnectionPool
{
    int Count { get; }
    int FreeSpaces { get; }

    BleConnection AddToPool(BleConnection connection);
    BleConnection RemoveFromPool(BleConnection connection);
    BleConnection GetFromUUID(string uuid);
    void BluetoothDeactivated();
}
