namespace OneApp.Core.Models.Product.DeviceHistory;

/// <summary>
/// Connection states for device history entries, with aliases for the connect and disconnect
/// wording.
/// </summary>
public enum DeviceHistoryStatusEnum
{
	Na,
	Connected,
	Disconnected,
	Playing,
	Remove,
	Connect = Connected,
	Disconnect = Disconnected,
	NotConnected = Disconnected
}
