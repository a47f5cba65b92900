// Stand-in for Plugin.BLE (not served): a peripheral as the phone sees it.
namespace Plugin.BLE.Abstractions.Contracts;

public interface IDevice : IDisposable
{
    Guid Id { get; }

    string Name { get; }

    int Rssi { get; }

    DeviceState State { get; }

    DeviceBondState BondState { get; }

    IReadOnlyList<AdvertisementRecord> AdvertisementRecords { get; }

    Task<IService> GetServiceAsync(Guid id, CancellationToken cancellationToken = default);

    /// <summary>Returns the MTU agreed with the peripheral.</summary>
    Task<int> RequestMtuAsync(int requestValue, CancellationToken cancellationToken = default);
}
