// Stand-in for Plugin.BLE (not served): a GATT descriptor of a characteristic.
namespace Plugin.BLE.Abstractions.Contracts;

public interface IDescriptor
{
    Guid Id { get; }

    ICharacteristic Characteristic { get; }

    Task<byte[]> ReadAsync(CancellationToken cancellationToken = default);
}
