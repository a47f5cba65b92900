// Stand-in for Plugin.BLE (not served): which peripherals a scan reports.
namespace Plugin.BLE.Abstractions;

public class ScanFilterOptions
{
    /// <summary>Report only peripherals offering one of these services.</summary>
    public Guid[] ServiceUuids { get; set; }

    /// <summary>Report only peripherals with one of these names.</summary>
    public string[] DeviceNames { get; set; }
}
