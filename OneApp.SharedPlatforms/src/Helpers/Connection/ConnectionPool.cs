using OneApp.SharedPlatforms.Interfaces.Ble;

namespace OneApp.SharedPlatforms.Helpers.Connection;

/// <summary>
/// The Bluetooth LE links the app holds open. The phone keeps only a few links at once, so the pool
/// has a fixed number of places.
/// </summary>
public class ConnectionPool : IConnectionPool
{
    public const int MaxConnections = 7;

    private readonly List<BleConnection> _connections = new List<BleConnection>();
    private readonly object _lock = new object();

    public int Count
    {
        get { lock (_lock) { return _connections.Count; } }
    }

    public int FreeSpaces => MaxConnections - Count;

    /// <summary>
    /// Returns the pooled connection for the same device when there is one, else adds this one.
    /// </summary>
    public BleConnection AddToPool(BleConnection connection)
    {
        lock (_lock)
        {
            var existing = _connections.FirstOrDefault(c => c.Uuid == connection.Uuid);
            if (existing != null)
            {
                return existing;
            }

            _connections.Add(connection);
            return connection;
        }
    }

    public BleConnection RemoveFromPool(BleConnection connection)
    {
        lock (_lock)
        {
            _connections.RemoveAll(c => c.Uuid == connection.Uuid);
            return connection;
        }
    }

    public BleConnection GetFromUUID(string uuid)
    {
        lock (_lock)
        {
            return _connections.FirstOrDefault(c => c.Uuid == uuid);
        }
    }

    /// <summary>
    /// With the radio off every link is gone.
    /// </summary>
    public void BluetoothDeactivated()
    {
        lock (_lock)
        {
            _connections.Clear();
        }
    }
}
