// Stand-in for Plugin.BLE (not served): a descriptor of a connected peripheral's characteristic.
using Plugin.BLE.Abstractions.Contracts;

namespace Plugin.BLE;

internal sealed class Descriptor : IDescriptor
{
    private readonly Characteristic _characteristic;
    private readonly Func<byte[]> _read;

    public Descriptor(Characteristic characteristic, Guid id, Func<byte[]> read)
    {
        _characteristic = characteristic;
        Id = id;
        _read = read;
    }

    public Guid Id { get; }

    public ICharacteristic Characteristic => _characteristic;

    public Task<byte[]> ReadAsync(CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        if (!_characteristic.IsConnected) throw new InvalidOperationException($"Descriptor {Id}: the device is not connected.");

        return Task.FromResult(_read()?.ToArray() ?? []);
    }
}
