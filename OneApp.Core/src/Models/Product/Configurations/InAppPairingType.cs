namespace OneApp.Core.Models.Product.Configurations;

/// <summary>
/// The different levels of in-app discovery support
/// </summary>
public enum InAppPairingType
{
	/// <summary>
	/// Speaker is not supporting connecting from within the app
	/// </summary>
	Unsupported,
	/// <summary>
	/// The speaker supports an early version of in-app pairing to the level of BE22
	/// </summary>
	Supported,
	/// <summary>
	/// Used when there is a context bug with the connection model that normally defines if a speaker supports in-app pairing.
	/// It also states that the device was paired with an unsupported in-app pairing product, which has let to the bond being invalid in the connection model
	/// It is the responsibility of the user to delete the legacy bond with "Add product" and "Forget product" when using the explorer app on iOS
	/// </summary>
	Late,
	/// <summary>
	/// New BLE bonding flow which included a BLE DMR service with valid hash (connection id),
	/// no stereopair, physical access mode or assisted in-app mode is allowed.
	/// </summary>
	NewBLEBonding,
	Dummy,
	Early,
	None
}
