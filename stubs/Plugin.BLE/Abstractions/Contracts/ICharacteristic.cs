// Stand-in for Plugin.BLE (not served): a GATT characteristic of a connected peripheral.
using Plugin.BLE.Abstractions.EventArgs;

namespace Plugin.BLE.Abstractions.Contracts;

public interface ICharacteristic
{
    event EventHandler<CharacteristicUpdatedEventArgs> ValueUpdated;

    Guid Id { get; }

    CharacteristicPropertyType Properties { get; }

    CharacteristicWriteType WriteType { get; set; }

    bool CanRead { get; }

    bool CanWrite { get; }

    bool CanUpdate { get; }

    /// <summary>The last value read or notified.</summary>
    byte[] Value { get; }

    IService Service { get; }

    /// <summary>The value and the GATT result code (0 is success).</summary>
    Task<(byte[] data, int resultCode)> ReadAsync(CancellationToken cancellationToken = default);

    /// <summary>Returns the GATT result code (0 is success).</summary>
    Task<int> WriteAsync(byte[] data, CancellationToken cancellationToken = default);

    Task StartUpdatesAsync(CancellationToken cancellationToken = default);

    Task StopUpdatesAsync(CancellationToken cancellationToken = default);

    Task<IDescriptor> GetDescriptorAsync(Guid id, CancellationToken cancellationToken = default);
}
