// Stand-in for Plugin.BLE (not served): the Android device class, the IDevice the adapter hands
// out for each registered peripheral. Disconnect is the raw disconnect the app calls on Android.
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Peripherals;

namespace Plugin.BLE.Android;

public class Device : IDevice
{
    /// <summary>The MTU of a new link, before any RequestMtuAsync.</summary>
    private const int DefaultMtu = 23;

    private readonly Dictionary<Guid, Service> _services = new();

    internal Device(Adapter adapter, Peripheral peripheral)
    {
        Adapter = adapter;
        Peripheral = peripheral;
    }

    public Guid Id => Peripheral.Id;

    public string Name => Peripheral.Name;

    public int Rssi { get; internal set; }

    public DeviceState State { get; internal set; }

    public DeviceBondState BondState => Peripheral.BondState;

    public IReadOnlyList<AdvertisementRecord> AdvertisementRecords { get; internal set; } = [];

    internal Adapter Adapter { get; }

    internal Peripheral Peripheral { get; }

    internal int Mtu { get; private set; } = DefaultMtu;

    /// <summary>Null when the peripheral has no such service.</summary>
    public Task<IService> GetServiceAsync(Guid id, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        EnsureConnected();

        lock (_services)
        {
            if (!_services.TryGetValue(id, out var service))
            {
                var peripheralService = Peripheral.Services.FirstOrDefault(s => s.Id == id);
                if (peripheralService == null) return Task.FromResult<IService>(null);

                service = new Service(this, peripheralService);
                _services[id] = service;
            }

            return Task.FromResult<IService>(service);
        }
    }

    /// <summary>The MTU becomes the smaller of the request and the peripheral's maximum.</summary>
    public Task<int> RequestMtuAsync(int requestValue, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        EnsureConnected();

        Mtu = Math.Max(DefaultMtu, Math.Min(requestValue, Peripheral.MaximumMtu));
        return Task.FromResult(Mtu);
    }

    /// <summary>Ends the link at once and raises the adapter's DeviceDisconnected.</summary>
    public void Disconnect()
    {
        Adapter.Disconnect(this);
    }

    /// <summary>Ends a link that is still up, as Disconnect does.</summary>
    public void Dispose()
    {
        Adapter.Disconnect(this);
    }

    public override string ToString() => Name;

    internal void EnsureConnected()
    {
        if (State != DeviceState.Connected)
        {
            throw new InvalidOperationException($"{Name} is not connected.");
        }
    }

    /// <summary>Called when the link ends: notifications stop and the next link starts afresh.</summary>
    internal void CloseServices()
    {
        lock (_services)
        {
            foreach (var service in _services.Values)
            {
                service.Close();
            }

            _services.Clear();
        }

        Mtu = DefaultMtu;
    }
}
