// Stand-in for Plugin.BLE (not served): how often a scan looks at the advertisements around it.
namespace Plugin.BLE.Abstractions.Contracts;

public enum ScanMode
{
    Balanced,
    LowLatency
}
