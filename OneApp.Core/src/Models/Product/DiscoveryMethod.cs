namespace OneApp.Core.Models.Product;

/// <summary>
/// The type of discovery method used to connect with product
/// </summary>
public enum DiscoveryMethod
{
	/// <summary>
	/// Bluetooth low energy, default discovery method
	/// </summary>
	Ble,
	/// <summary>
	/// Local network detection
	/// </summary>
	Bonjour,
	/// <summary>
	/// Setup network detection
	/// </summary>
	Hotspot,
	Ap,
	Asa,
	CloudMqtt,
	DiscoveredProduct,
	WiFi,
	BLE = Ble,
	Wifi = WiFi,
	Bluetooth = Ble,
	/// <summary>
	/// A product that announces itself on the local network (Bonjour): it is on the network already.
	/// </summary>
	Beacon = Bonjour
}
