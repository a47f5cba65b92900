namespace OneApp.Core.Models.Product.DeviceHistory;

/// <summary>
/// Device history actions. Na is declared first but equals Disconnect, so its value is 0.
/// </summary>
public enum DeviceHistoryActionsEnum
{
	Na = Disconnect,
	Disconnect = 0,
	Connect,
	Remove,
}
