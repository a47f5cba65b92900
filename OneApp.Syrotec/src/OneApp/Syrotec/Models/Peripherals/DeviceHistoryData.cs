/*
 * Immutable record of a status, an index and a friendly name, all set once through the constructor
 * with no range or null checks.
 */
using OneApp.Core.Models.Product.DeviceHistory;

namespace OneApp.Syrotec.Models.Peripherals;

public class DeviceHistoryData
{
    public DeviceHistoryData(DeviceHistoryStatusEnum status, int index, string friendlyName)
    {
        Status = status;
        Index = index;
        FriendlyName = friendlyName;
    }

    public DeviceHistoryStatusEnum Status { get; }
    public int Index { get; }
    public string FriendlyName { get; }
}
