using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.PageModels.Base;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using Plugin.BLE;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;

namespace OneApp.PageModels.Menu.Developer.Discovery;

/// <summary>
/// Developer page that scans for every BLE device while it is shown. The list is filtered by
/// SearchText (name or manufacturer data); with IncludeExistingDiscoveries the devices the
/// discovery manager already knows are listed too.
/// </summary>
public class DeveloperBleDiscoveryPageViewModel : PageViewModelBase
{
    private readonly Lazy<IBleDiscoveryManager> _bleDiscoveryManager;
    private readonly Lazy<IConnectionPool> _connectionPool;
    private readonly List<IDevice> _foundDevices = new();

    private bool _includeExistingDiscoveries;
    private string _searchText;
    private List<IDevice> _foundDevicesToDisplay = new();
    private string _scanningText;
    private string _connectedDevicesAsString;

    public DeveloperBleDiscoveryPageViewModel(Lazy<IBleDiscoveryManager> bleDiscoveryManager, Lazy<IConnectionPool> connectionPool)
    {
        _bleDiscoveryManager = bleDiscoveryManager;
        _connectionPool = connectionPool;

        PageTitle = "Ble discovery";

        ClearConnectionPoolButtonViewModel = new ButtonViewModel { Text = "Clear connection pool", Command = new RelayCommand(ClearConnectionPool) };
        ClearDiscoveryManagerButtonViewModel = new ButtonViewModel { Text = "Clear discovery manager", Command = new RelayCommand(ClearDiscoveryManager) };
        DisconnectAllProductsButtonViewModel = new ButtonViewModel { Text = "Disconnect all products", Command = new AsyncRelayCommand(DisconnectAllProductsAsync) };
    }

    public ButtonViewModel ClearConnectionPoolButtonViewModel { get; }
    public ButtonViewModel ClearDiscoveryManagerButtonViewModel { get; }
    public ButtonViewModel DisconnectAllProductsButtonViewModel { get; }

    public bool IncludeExistingDiscoveries
    {
        get => _includeExistingDiscoveries;
        set
        {
            if (Set(ref _includeExistingDiscoveries, value)) UpdateFoundDevicesToDisplay();
        }
    }

    public string SearchText
    {
        get => _searchText;
        set
        {
            if (Set(ref _searchText, value)) UpdateFoundDevicesToDisplay();
        }
    }

    public List<IDevice> FoundDevicesToDisplay
    {
        get => _foundDevicesToDisplay;
        private set => Set(ref _foundDevicesToDisplay, value);
    }

    public string ScanningText
    {
        get => _scanningText;
        private set => Set(ref _scanningText, value);
    }

    public string ConnectedDevicesAsString
    {
        get => _connectedDevicesAsString;
        private set => Set(ref _connectedDevicesAsString, value);
    }

    private static IAdapter Adapter => CrossBluetoothLE.Current.Adapter;

    protected override async Task OnLoadAsync()
    {
        await base.OnLoadAsync();

        Adapter.DeviceDiscovered += OnDeviceDiscovered;
        Adapter.ScanTimeoutElapsed += OnScanTimeoutElapsed;
        UpdateConnectedDevices();

        ScanningText = "Scanning...";
        await Adapter.StartScanningForDevicesAsync();
    }

    protected override async Task OnUnloadAsync()
    {
        Adapter.DeviceDiscovered -= OnDeviceDiscovered;
        Adapter.ScanTimeoutElapsed -= OnScanTimeoutElapsed;
        await Adapter.StopScanningForDevicesAsync();
        ScanningText = "Not scanning";

        await base.OnUnloadAsync();
    }

    private void OnDeviceDiscovered(object sender, DeviceEventArgs e)
    {
        lock (_foundDevices)
        {
            if (_foundDevices.Any(d => d.Id == e.Device.Id)) return;
            _foundDevices.Add(e.Device);
        }
        UpdateFoundDevicesToDisplay();
    }

    private void OnScanTimeoutElapsed(object sender, EventArgs e)
    {
        ScanningText = "Scan ended";
    }

    private void UpdateFoundDevicesToDisplay()
    {
        IEnumerable<IDevice> devices;
        lock (_foundDevices)
        {
            devices = _foundDevices.ToList();
        }
        if (IncludeExistingDiscoveries)
        {
            devices = devices.Concat(_bleDiscoveryManager.Value.AllDiscoveredProducts.Select(p => p.Device)
                .Concat(_bleDiscoveryManager.Value.DiscoveredCaseProducts.Select(c => c.Device))
                .Where(d => d != null && devices.All(found => found.Id != d.Id)));
        }
        if (!string.IsNullOrEmpty(SearchText))
        {
            devices = devices.Where(d => (d.Name?.Contains(SearchText, StringComparison.OrdinalIgnoreCase) ?? false)
                                         || (d.GetManufacturerDataAsText()?.Contains(SearchText, StringComparison.OrdinalIgnoreCase) ?? false));
        }
        FoundDevicesToDisplay = devices.ToList();
    }

    private void UpdateConnectedDevices()
    {
        ConnectedDevicesAsString = $"Connection pool: {_connectionPool.Value.Count} (free {_connectionPool.Value.FreeSpaces})\n"
                                   + string.Join("\n", Adapter.ConnectedDevices.Select(d => $"{d.Name} {d.Id}"));
    }

    private void ClearConnectionPool()
    {
        _connectionPool.Value.BluetoothDeactivated();
        UpdateConnectedDevices();
    }

    private void ClearDiscoveryManager()
    {
        IBleDiscoveryManager manager = _bleDiscoveryManager.Value;
        foreach (IBleProduct product in manager.AllDiscoveredProducts.ToList())
        {
            manager.RemoveProduct(product.Serial, product.Device.GetManufactorData().ProductIdentifier);
        }
        foreach (var discoveredCase in manager.DiscoveredCaseProducts.ToList())
        {
            manager.RemoveCase(discoveredCase.Serial);
        }
        UpdateFoundDevicesToDisplay();
    }

    private async Task DisconnectAllProductsAsync()
    {
        IBleDiscoveryManager manager = _bleDiscoveryManager.Value;
        foreach (IBleProduct product in manager.AllDiscoveredProducts.Concat(manager.DiscoveredCaseProducts).ToList())
        {
            await product.DisconnectAsync();
        }
        UpdateConnectedDevices();
    }
}
