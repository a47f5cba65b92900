// Stand-in for Plugin.BLE (not served): a characteristic of a connected peripheral, as the phone
// sees it. Reads, writes and notifications go to the device stand-in's PeripheralCharacteristic.
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Plugin.BLE.Abstractions.Exceptions;
using Plugin.BLE.Abstractions.Extensions;
using Plugin.BLE.Peripherals;

namespace Plugin.BLE;

internal sealed class Characteristic : ICharacteristic
{
    /// <summary>The Client Characteristic Configuration descriptor, which tells whether notifications are on.</summary>
    private static readonly Guid ClientConfigurationId = 0x2902.UuidFromPartial();

    private readonly PeripheralCharacteristic _peripheralCharacteristic;
    private bool _isNotifying;

    public Characteristic(Service service, PeripheralCharacteristic peripheralCharacteristic)
    {
        OwnService = service;
        _peripheralCharacteristic = peripheralCharacteristic;
    }

    public event EventHandler<CharacteristicUpdatedEventArgs> ValueUpdated;

    public Guid Id => _peripheralCharacteristic.Id;

    public CharacteristicPropertyType Properties => _peripheralCharacteristic.Properties;

    public CharacteristicWriteType WriteType { get; set; } = CharacteristicWriteType.Default;

    public bool CanRead => Properties.HasFlag(CharacteristicPropertyType.Read);

    public bool CanWrite => (Properties & (CharacteristicPropertyType.Write | CharacteristicPropertyType.WriteWithoutResponse)) != 0;

    public bool CanUpdate => (Properties & (CharacteristicPropertyType.Notify | CharacteristicPropertyType.Indicate)) != 0;

    public byte[] Value { get; private set; }

    public IService Service => OwnService;

    private Service OwnService { get; }

    public Task<(byte[] data, int resultCode)> ReadAsync(CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        if (!CanRead) throw new CharacteristicReadException($"Characteristic {Id} does not support read.");
        if (OwnService.OwnDevice.State != DeviceState.Connected) throw new CharacteristicReadException($"Characteristic {Id}: the device is not connected.");

        var data = _peripheralCharacteristic.Value?.ToArray() ?? [];
        Value = data;
        return Task.FromResult((data, 0));
    }

    /// <summary>
    /// Default writes with response where the characteristic allows it. A write without response
    /// gets no answer from the peripheral, so it gives 0.
    /// </summary>
    public Task<int> WriteAsync(byte[] data, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        if (!CanWrite) throw new InvalidOperationException($"Characteristic {Id} does not support write.");
        OwnService.OwnDevice.EnsureConnected();

        var withResponse = WriteType switch
        {
            CharacteristicWriteType.WithResponse => true,
            CharacteristicWriteType.WithoutResponse => false,
            _ => Properties.HasFlag(CharacteristicPropertyType.Write)
        };
        var allowed = withResponse ? CharacteristicPropertyType.Write : CharacteristicPropertyType.WriteWithoutResponse;
        if (!Properties.HasFlag(allowed)) throw new InvalidOperationException($"Characteristic {Id} does not support write type {WriteType}.");

        var resultCode = _peripheralCharacteristic.Write(data.ToArray());
        return Task.FromResult(withResponse ? resultCode : 0);
    }

    public Task StartUpdatesAsync(CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        if (!CanUpdate) throw new InvalidOperationException($"Characteristic {Id} does not support notify or indicate.");
        OwnService.OwnDevice.EnsureConnected();

        lock (this)
        {
            if (!_isNotifying)
            {
                _peripheralCharacteristic.Notified += OnNotified;
                _peripheralCharacteristic.IsNotifying = true;
                _isNotifying = true;
            }
        }

        return Task.CompletedTask;
    }

    public Task StopUpdatesAsync(CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        Close();
        return Task.CompletedTask;
    }

    /// <summary>
    /// The peripheral's own descriptors, plus the Client Characteristic Configuration descriptor
    /// of a notifying characteristic, read as 01-00 while notifications are on and 00-00 otherwise.
    /// </summary>
    public Task<IDescriptor> GetDescriptorAsync(Guid id, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        OwnService.OwnDevice.EnsureConnected();

        var peripheralDescriptor = _peripheralCharacteristic.Descriptors.FirstOrDefault(d => d.Id == id);
        if (peripheralDescriptor != null)
        {
            return Task.FromResult<IDescriptor>(new Descriptor(this, id, () => peripheralDescriptor.Value));
        }

        if (id == ClientConfigurationId && CanUpdate)
        {
            return Task.FromResult<IDescriptor>(new Descriptor(this, id, () => [(byte)(_isNotifying ? 1 : 0), 0]));
        }

        return Task.FromResult<IDescriptor>(null);
    }

    public override string ToString() => Id.ToString();

    internal bool IsConnected => OwnService.OwnDevice.State == DeviceState.Connected;

    internal void Close()
    {
        lock (this)
        {
            if (_isNotifying)
            {
                _peripheralCharacteristic.Notified -= OnNotified;
                _peripheralCharacteristic.IsNotifying = false;
                _isNotifying = false;
            }
        }
    }

    private void OnNotified(byte[] value)
    {
        Value = value;
        ValueUpdated?.Invoke(this, new CharacteristicUpdatedEventArgs(this));
    }
}
