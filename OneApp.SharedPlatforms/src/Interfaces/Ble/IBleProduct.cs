using OneApp.Core.Interfaces;
using OneApp.Core.Models.Ble;
using OneApp.Core.Models.Product;
using Plugin.BLE.Abstractions.Contracts;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.SharedPlatforms.Interfaces.Ble;

public interface IBleProduct : IFoundProduct
{
    IDevice Device { get; }
    string BleAdvertisedTypeNumber { get; }
    string SoftwareVersion { get; }
    Guid Uuid { get; }
    DeviceConnectionState DeviceState { get; }
    ProductType OptionalAdvertisedProductType { get; }

    /// <summary>
    /// The token ends only the disconnect call.
    /// </summary>
    Task DisconnectAsync(CancellationToken token = default);
    /// <summary>
    /// deviceFilter decides which Plugin.BLE device is accepted, and the matching IDevice is
    /// returned.
    /// </summary>
    Task<IDevice> ConnectAsync(Func<IDevice, bool> deviceFilter, CancellationToken token = default);
    /// <summary>
    /// Compares advertisements rather than object references.
    /// </summary>
    bool HasSameAdvertisement(IBleProduct bleProduct);
    ProductType ProductType { get; set; }
}
