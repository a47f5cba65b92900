// Stand-in for Plugin.BLE (not served): scanning for peripherals and connecting to them.
using Plugin.BLE.Abstractions.EventArgs;

namespace Plugin.BLE.Abstractions.Contracts;

public interface IAdapter
{
    event EventHandler<DeviceEventArgs> DeviceAdvertised;

    event EventHandler<DeviceEventArgs> DeviceDiscovered;

    event EventHandler<DeviceEventArgs> DeviceDisconnected;

    event EventHandler<DeviceErrorEventArgs> DeviceConnectionLost;

    event EventHandler<DeviceErrorEventArgs> DeviceConnectionError;

    event EventHandler<DeviceBondStateChangedEventArgs> DeviceBondStateChanged;

    event EventHandler ScanTimeoutElapsed;

    bool IsScanning { get; }

    /// <summary>Scan duration in milliseconds.</summary>
    int ScanTimeout { get; set; }

    ScanMode ScanMode { get; set; }

    IReadOnlyList<IDevice> ConnectedDevices { get; }

    Task StartScanningForDevicesAsync(ScanFilterOptions scanFilterOptions = null, Func<IDevice, bool> deviceFilter = null,
        bool allowDuplicatesKey = false, CancellationToken cancellationToken = default);

    Task StopScanningForDevicesAsync();

    Task ConnectToDeviceAsync(IDevice device, ConnectParameters connectParameters = default, CancellationToken cancellationToken = default);

    Task<IDevice> ConnectToKnownDeviceAsync(Guid deviceGuid, ConnectParameters connectParameters = default, CancellationToken cancellationToken = default);
}
