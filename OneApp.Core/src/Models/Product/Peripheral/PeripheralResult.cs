/*
 * Holds a peripheral's history status, index and friendly name. Index and name are fixed at
 * construction while the status can change. IsConnected is true only for the Connected status.
 */
using OneApp.Core.Models.Product.DeviceHistory;

namespace OneApp.Core.Models.Product.Peripheral;

public class PeripheralResult
{
    public PeripheralResult(DeviceHistoryStatusEnum deviceHistoryStatus, int index, string friendlyName)
    {
        DeviceHistoryStatus = deviceHistoryStatus;
        Index = index;
        FriendlyName = friendlyName;
    }

    public DeviceHistoryStatusEnum DeviceHistoryStatus { get; set; }

    public int Index { get; }

    public string FriendlyName { get; }

    public bool IsConnected
    {
        get
        {
            return DeviceHistoryStatus == DeviceHistoryStatusEnum.Connected;
        }
    }
}
