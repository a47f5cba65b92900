// Stand-in for Plugin.BLE (not served): a service of a connected peripheral, as the phone sees it.
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Peripherals;
using Device = Plugin.BLE.Android.Device;

namespace Plugin.BLE;

internal sealed class Service : IService
{
    private readonly PeripheralService _peripheralService;
    private readonly Dictionary<Guid, Characteristic> _characteristics = new();

    public Service(Device device, PeripheralService peripheralService)
    {
        OwnDevice = device;
        _peripheralService = peripheralService;
    }

    public Guid Id => _peripheralService.Id;

    public IDevice Device => OwnDevice;

    internal Device OwnDevice { get; }

    /// <summary>Null when the service has no such characteristic; the same object for each id.</summary>
    public Task<ICharacteristic> GetCharacteristicAsync(Guid id, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        OwnDevice.EnsureConnected();

        lock (_characteristics)
        {
            if (!_characteristics.TryGetValue(id, out var characteristic))
            {
                var peripheralCharacteristic = _peripheralService.Characteristics.FirstOrDefault(c => c.Id == id);
                if (peripheralCharacteristic == null) return Task.FromResult<ICharacteristic>(null);

                characteristic = new Characteristic(this, peripheralCharacteristic);
                _characteristics[id] = characteristic;
            }

            return Task.FromResult<ICharacteristic>(characteristic);
        }
    }

    internal void Close()
    {
        lock (_characteristics)
        {
            foreach (var characteristic in _characteristics.Values)
            {
                characteristic.Close();
            }

            _characteristics.Clear();
        }
    }
}
