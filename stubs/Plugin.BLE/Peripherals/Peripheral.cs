// Part of the Plugin.BLE stand-in, not of the package: a BLE peripheral as a device stand-in
// builds it (name, advertisement, GATT services), registered through PeripheralRegistry.
using Plugin.BLE.Abstractions;

namespace Plugin.BLE.Peripherals;

public class Peripheral
{
    private readonly List<PeripheralService> _services = new();

    public Peripheral(Guid id, string name)
    {
        Id = id;
        Name = name;
    }

    /// <summary>Raised when the phone connects or the link ends; see IsConnected.</summary>
    public event EventHandler ConnectionChanged;

    public Guid Id { get; }

    public string Name { get; set; }

    public int Rssi { get; set; } = -60;

    /// <summary>What scans see; changes show from the next advertisement.</summary>
    public List<AdvertisementRecord> AdvertisementRecords { get; } = new();

    public bool IsAdvertising { get; set; } = true;

    public bool IsConnectable { get; set; } = true;

    public int MaximumMtu { get; set; } = 247;

    public DeviceBondState BondState { get; private set; } = DeviceBondState.NotBonded;

    public bool IsConnected => Adapter?.ConnectedDevices.Any(d => d.Id == Id) == true;

    public IReadOnlyList<PeripheralService> Services => _services;

    internal Adapter Adapter { get; set; }

    public PeripheralService AddService(Guid id)
    {
        var service = new PeripheralService(id);
        _services.Add(service);
        return service;
    }

    /// <summary>Raises the adapter's DeviceBondStateChanged.</summary>
    public void SetBondState(DeviceBondState state)
    {
        BondState = state;
        Adapter?.OnBondStateChanged(this);
    }

    /// <summary>The peripheral drops the link; the adapter raises DeviceConnectionLost with the reason.</summary>
    public void DropConnection(string reason)
    {
        Adapter?.LoseConnection(this, reason);
    }

    internal void OnConnectionChanged()
    {
        ConnectionChanged?.Invoke(this, EventArgs.Empty);
    }
}
