// Stand-in for Plugin.BLE (not served): a GATT service of a connected peripheral.
namespace Plugin.BLE.Abstractions.Contracts;

public interface IService
{
    Guid Id { get; }

    IDevice Device { get; }

    Task<ICharacteristic> GetCharacteristicAsync(Guid id, CancellationToken cancellationToken = default);
}
