using OneApp.Core.Interfaces;
using OneApp.Core.Models.ProductSetup;
using OneApp.SharedPlatforms.Models.Ble;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.SharedPlatforms.Interfaces.Ble;

/// <summary>
/// A Bluetooth LE audio product that can be set up on Wi-Fi. It is IDisposable, so whoever owns an
/// instance must dispose it.
/// </summary>
public interface IBleConnectedAudioProduct : IBleProduct, IFoundProduct, IDisposable
{
    Task InitializeAsync(CancellationToken token = default);
    /// <summary>
    /// maxAttempts caps how many times the list read is tried, and defaults to 3.
    /// </summary>
    Task<WifiNetworkList> ReadWifiListAsync(int maxAttempts = 3, bool requireSpecialSetup = false);
    Task<bool> ConfigureAsync(WifiNetworkConfiguration configuration, bool requireSpecialSetup);

    /// <summary>
    /// GetWifiStatusObservable - gets the WiFi connection bytes and value of odn characteristic of the device
    /// </summary>
    /// <returns>
    /// An observable Tuple containing the WiFi connection bytes and value of odn characteristic of the device
    /// </returns>
    IObservable<(WifiConnectionStatus? wifiConnectionStatus, string value)> GetWifiStatusObservable();
    /// <summary>
    /// Returns the status directly, while GetWifiStatusObservable delivers it as an observable.
    /// </summary>
    WifiConnectionStatusWrapper IsWifiConnected();

    /// <summary>
    /// Gets an observable that emits elements on UWB-related BLE status changes
    /// </summary>
    /// <returns>
    /// The observable.
    /// </returns>
    IObservable<(byte[] Data, IBleConnectedAudioProduct Product)> GetUwbBleStatusObservable();

#pragma warning disable CA1716
    Task ReadStatusAsync();
#pragma warning restore CA1716

    /// <summary>
    /// Writes the UWB message
    /// </summary>
    /// <param name="data">The data to send</param>
    /// <param name="token">A cancellation token for the operation</param>
    Task WriteUwbMessageAsync(byte[] data, CancellationToken token = default);
}
