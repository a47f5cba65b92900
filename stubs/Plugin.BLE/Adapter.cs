// Stand-in for Plugin.BLE (not served): the BLE central. It scans, connects and disconnects over
// the peripherals that device stand-ins register through PeripheralRegistry, and raises the
// adapter events the app listens to.
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Plugin.BLE.Abstractions.Exceptions;
using Plugin.BLE.Peripherals;
using Device = Plugin.BLE.Android.Device;

namespace Plugin.BLE;

internal sealed class Adapter : IAdapter
{
    /// <summary>Time between two looks at the advertisements during a scan, per scan mode.</summary>
    private static readonly TimeSpan BalancedInterval = TimeSpan.FromMilliseconds(500);
    private static readonly TimeSpan LowLatencyInterval = TimeSpan.FromMilliseconds(100);
    /// <summary>Time a connection takes to come up.</summary>
    private static readonly TimeSpan ConnectDelay = TimeSpan.FromMilliseconds(50);

    private readonly BluetoothLE _ble;
    private readonly object _lock = new();
    private readonly Dictionary<Guid, Peripheral> _peripherals = new();
    private readonly Dictionary<Guid, Device> _devices = new();
    private readonly List<IDevice> _connectedDevices = new();
    private CancellationTokenSource _scanCancellation;

    public Adapter(BluetoothLE ble)
    {
        _ble = ble;
    }

    public event EventHandler<DeviceEventArgs> DeviceAdvertised;
    public event EventHandler<DeviceEventArgs> DeviceDiscovered;
    public event EventHandler<DeviceEventArgs> DeviceDisconnected;
    public event EventHandler<DeviceErrorEventArgs> DeviceConnectionLost;
    public event EventHandler<DeviceErrorEventArgs> DeviceConnectionError;
    public event EventHandler<DeviceBondStateChangedEventArgs> DeviceBondStateChanged;
    public event EventHandler ScanTimeoutElapsed;

    public bool IsScanning { get; private set; }

    public int ScanTimeout { get; set; } = 10000;

    public ScanMode ScanMode { get; set; } = ScanMode.Balanced;

    public IReadOnlyList<IDevice> ConnectedDevices
    {
        get
        {
            lock (_lock) return _connectedDevices.ToList();
        }
    }

    /// <summary>
    /// Looks at the advertising peripherals until ScanTimeout has passed, the token is cancelled,
    /// StopScanningForDevicesAsync is called or the radio goes off. Every advertisement that passes
    /// the filters raises DeviceAdvertised; DeviceDiscovered is raised once per device and scan
    /// (each time with allowDuplicatesKey). ScanTimeoutElapsed is raised only when the time ran out.
    /// </summary>
    public async Task StartScanningForDevicesAsync(ScanFilterOptions scanFilterOptions = null, Func<IDevice, bool> deviceFilter = null,
        bool allowDuplicatesKey = false, CancellationToken cancellationToken = default)
    {
        var scanCancellation = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        lock (_lock)
        {
            if (IsScanning) throw new InvalidOperationException("A scan is already running.");
            if (!_ble.IsOn) return;
            IsScanning = true;
            _scanCancellation = scanCancellation;
        }

        var timedOut = false;
        try
        {
            var seen = new HashSet<Guid>();
            var end = DateTime.UtcNow + TimeSpan.FromMilliseconds(ScanTimeout);
            while (!scanCancellation.IsCancellationRequested)
            {
                foreach (var device in TakeAdvertisements(scanFilterOptions))
                {
                    if (deviceFilter != null && !deviceFilter(device)) continue;

                    DeviceAdvertised?.Invoke(this, new DeviceEventArgs { Device = device });
                    if (seen.Add(device.Id) || allowDuplicatesKey)
                    {
                        DeviceDiscovered?.Invoke(this, new DeviceEventArgs { Device = device });
                    }
                }

                var remaining = end - DateTime.UtcNow;
                if (remaining <= TimeSpan.Zero)
                {
                    timedOut = true;
                    break;
                }

                var interval = ScanMode == ScanMode.LowLatency ? LowLatencyInterval : BalancedInterval;
                try
                {
                    await Task.Delay(remaining < interval ? remaining : interval, scanCancellation.Token);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
        }
        finally
        {
            lock (_lock)
            {
                IsScanning = false;
                _scanCancellation = null;
            }
        }

        if (timedOut)
        {
            ScanTimeoutElapsed?.Invoke(this, System.EventArgs.Empty);
        }
    }

    public Task StopScanningForDevicesAsync()
    {
        lock (_lock)
        {
            _scanCancellation?.Cancel();
        }

        return Task.CompletedTask;
    }

    public Task ConnectToDeviceAsync(IDevice device, ConnectParameters connectParameters = default, CancellationToken cancellationToken = default)
    {
        if (device is not Device ownDevice || ownDevice.Adapter != this)
        {
            throw new ArgumentException("The device was not found by this adapter.", nameof(device));
        }

        return ConnectAsync(ownDevice, cancellationToken);
    }

    public async Task<IDevice> ConnectToKnownDeviceAsync(Guid deviceGuid, ConnectParameters connectParameters = default, CancellationToken cancellationToken = default)
    {
        Device device;
        lock (_lock)
        {
            if (!_peripherals.TryGetValue(deviceGuid, out var peripheral))
            {
                throw new InvalidOperationException($"No peripheral with id {deviceGuid} is in range.");
            }

            device = GetDevice(peripheral);
        }

        await ConnectAsync(device, cancellationToken);
        return device;
    }

    internal void Register(Peripheral peripheral)
    {
        lock (_lock)
        {
            if (_peripherals.TryGetValue(peripheral.Id, out var known) && known != peripheral)
            {
                throw new InvalidOperationException($"Another peripheral with id {peripheral.Id} is registered.");
            }

            _peripherals[peripheral.Id] = peripheral;
            peripheral.Adapter = this;
        }
    }

    /// <summary>The peripheral leaves the radio's range: a connection to it is lost.</summary>
    internal void Unregister(Peripheral peripheral)
    {
        Device device;
        lock (_lock)
        {
            if (!_peripherals.Remove(peripheral.Id)) return;
            _devices.TryGetValue(peripheral.Id, out device);
        }

        if (device != null)
        {
            LoseConnection(device, "The peripheral went out of range.");
        }
    }

    /// <summary>The raw disconnect of Device.Disconnect: ends the link and raises DeviceDisconnected.</summary>
    internal void Disconnect(Device device)
    {
        if (EndLink(device))
        {
            DeviceDisconnected?.Invoke(this, new DeviceEventArgs { Device = device });
        }
    }

    internal void LoseConnection(Device device, string reason)
    {
        if (EndLink(device))
        {
            DeviceConnectionLost?.Invoke(this, new DeviceErrorEventArgs { Device = device, ErrorMessage = reason });
        }
    }

    internal void LoseConnection(Peripheral peripheral, string reason)
    {
        Device device;
        lock (_lock)
        {
            _devices.TryGetValue(peripheral.Id, out device);
        }

        if (device != null)
        {
            LoseConnection(device, reason);
        }
    }

    internal void OnBondStateChanged(Peripheral peripheral)
    {
        Device device;
        lock (_lock)
        {
            device = GetDevice(peripheral);
        }

        DeviceBondStateChanged?.Invoke(this, new DeviceBondStateChangedEventArgs { Device = device, State = peripheral.BondState });
    }

    internal void OnRadioOff()
    {
        List<Device> connected;
        lock (_lock)
        {
            _scanCancellation?.Cancel();
            connected = _connectedDevices.OfType<Device>().ToList();
        }

        foreach (var device in connected)
        {
            LoseConnection(device, "Bluetooth was turned off.");
        }
    }

    /// <summary>The devices of the advertising peripherals that pass the filter, with their current advertisement.</summary>
    private List<Device> TakeAdvertisements(ScanFilterOptions filter)
    {
        lock (_lock)
        {
            var devices = new List<Device>();
            foreach (var peripheral in _peripherals.Values)
            {
                if (!peripheral.IsAdvertising) continue;
                if (filter?.ServiceUuids is { Length: > 0 } uuids && !peripheral.Services.Any(s => uuids.Contains(s.Id))) continue;
                if (filter?.DeviceNames is { Length: > 0 } names && !names.Contains(peripheral.Name)) continue;

                var device = GetDevice(peripheral);
                device.Rssi = peripheral.Rssi;
                device.AdvertisementRecords = peripheral.AdvertisementRecords.ToList();
                devices.Add(device);
            }

            return devices;
        }
    }

    /// <summary>One device object per peripheral, so the app always sees the same instance. Call under _lock.</summary>
    private Device GetDevice(Peripheral peripheral)
    {
        if (!_devices.TryGetValue(peripheral.Id, out var device))
        {
            device = new Device(this, peripheral);
            _devices[peripheral.Id] = device;
        }

        return device;
    }

    private async Task ConnectAsync(Device device, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            if (!_ble.IsOn) throw new InvalidOperationException("Bluetooth is turned off.");
            if (device.State != DeviceState.Disconnected) return;
            device.State = DeviceState.Connecting;
        }

        try
        {
            await Task.Delay(ConnectDelay, cancellationToken);
        }
        catch (OperationCanceledException)
        {
            lock (_lock) device.State = DeviceState.Disconnected;
            throw;
        }

        string error = null;
        lock (_lock)
        {
            if (!_ble.IsOn)
            {
                error = "Bluetooth was turned off.";
            }
            else if (!_peripherals.TryGetValue(device.Id, out var peripheral) || peripheral != device.Peripheral)
            {
                error = $"Could not connect to {device.Name}: it is out of range.";
            }
            else if (!peripheral.IsConnectable)
            {
                error = $"Could not connect to {device.Name}: it accepts no connection.";
            }

            device.State = error == null ? DeviceState.Connected : DeviceState.Disconnected;
            if (error == null)
            {
                _connectedDevices.Add(device);
            }
        }

        if (error != null)
        {
            DeviceConnectionError?.Invoke(this, new DeviceErrorEventArgs { Device = device, ErrorMessage = error });
            throw new DeviceConnectionException(error);
        }

        device.Peripheral.OnConnectionChanged();
    }

    /// <summary>Returns false when the device had no link.</summary>
    private bool EndLink(Device device)
    {
        lock (_lock)
        {
            if (device.State == DeviceState.Disconnected) return false;
            device.State = DeviceState.Disconnected;
            _connectedDevices.Remove(device);
        }

        device.CloseServices();
        device.Peripheral.OnConnectionChanged();
        return true;
    }
}
