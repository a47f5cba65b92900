using OneApp.Syrotec.Api.BluetoothManagement;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Syrotec.Managers.BluetoothManagement;

/// <summary>
/// Keeps the lists of devices paired with the headphones: the connected ones are read on init, the
/// full list on request, and device status indications update both.
/// </summary>
public class SyrotecBluetoothDeviceManager : PortableAudioProductManagerBase, ISyrotecBluetoothDeviceManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecBluetoothDeviceManager));
    private readonly ProductInfo _productInfo;
    private SyrotecBluetoothManagementApi? _subscribedApi;

    public SyrotecBluetoothDeviceManager(ProductInfo productInfo)
    {
        _productInfo = productInfo;
    }

    public event EventHandler? DevicesStatusChanged;

    public bool IsSupported => Product?.ProductType?.Capabilities.PortableAudioCapabilities?.SupportsSyrotecBluetoothManagementPhaseI(_productInfo?.ProductSoftwareVersion()) ?? false;

    public List<SyrotecBluetoothManagementDevice> ConnectedDevices { get; private set; } = [];

    public List<SyrotecBluetoothManagementDevice> AllDevices { get; private set; } = [];

    public bool NeedsListUpdate { get; private set; } = true;

    private SyrotecPortableAudioProduct? Product => PortableProduct as SyrotecPortableAudioProduct;

    public async Task UpdateDeviceListAsync()
    {
        if (!IsSupported || Product?.BluetoothManagementApi is not { } api)
        {
            return;
        }

        var devices = await ReadDevicesAsync(api, onlyGetConnected: false);
        if (devices is null)
        {
            return;
        }

        AllDevices = devices;
        ConnectedDevices = devices.Where(d => d.IsConnected).ToList();
        NeedsListUpdate = false;
        DevicesStatusChanged?.Invoke(this, EventArgs.Empty);
    }

    protected override async Task InitAsync()
    {
        if (IsSupported && Product?.BluetoothManagementApi is { } api)
        {
            ConnectedDevices = await ReadDevicesAsync(api, onlyGetConnected: true) ?? [];
        }
    }

    protected override void OnLoad()
    {
        if (IsSupported && Product?.BluetoothManagementApi is { } api)
        {
            _subscribedApi = api;
            api.DeviceStatusChanged += OnDeviceStatusChanged;
        }
    }

    protected override void CleanUp()
    {
        if (_subscribedApi is not null)
        {
            _subscribedApi.DeviceStatusChanged -= OnDeviceStatusChanged;
            _subscribedApi = null;
        }

        ConnectedDevices = [];
        AllDevices = [];
        NeedsListUpdate = true;
    }

    /// <summary>
    /// Pages through the device list; null when a page fails, so a partial list is never shown.
    /// </summary>
    private static async Task<List<SyrotecBluetoothManagementDevice>?> ReadDevicesAsync(SyrotecBluetoothManagementApi api, bool onlyGetConnected)
    {
        var devices = new List<SyrotecBluetoothManagementDevice>();
        var first = true;
        while (true)
        {
            var page = await api.GetDeviceAsync(first, onlyGetConnected);
            if (page is null)
            {
                _logger.Warn($"Reading the device list failed after {devices.Count} devices");
                return null;
            }

            devices.Add(page.Value.Device);
            if (!page.Value.HasMore)
            {
                return devices;
            }

            first = false;
        }
    }

    private void OnDeviceStatusChanged(object? sender, SyrotecBluetoothManagementDevice? device)
    {
        if (device is null)
        {
            return;
        }

        var known = AllDevices.FindIndex(d => d.Index == device.Index);
        if (known >= 0)
        {
            AllDevices[known] = device;
        }
        else
        {
            // A device the full list does not hold yet: the list must be read again.
            NeedsListUpdate = true;
        }

        ConnectedDevices.RemoveAll(d => d.Index == device.Index);
        if (device.IsConnected)
        {
            ConnectedDevices.Add(device);
        }

        DevicesStatusChanged?.Invoke(this, EventArgs.Empty);
    }
}
