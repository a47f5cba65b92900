/*
 * Carries a device index and a history action for a peripherals write; both are cast to single
 * bytes when encoded.
 */
using OneApp.Core.Models.Product.DeviceHistory;

namespace OneApp.Play.Api.Peripherals;

public class PeripheralsWriteData
{
    public PeripheralsWriteData(int indexOfDevice, DeviceHistoryActionsEnum action)
    {
        IndexOfDevice = indexOfDevice;
        Action = action;
    }

    public int IndexOfDevice { get; }

    public DeviceHistoryActionsEnum Action { get; }
}
