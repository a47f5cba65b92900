namespace OneApp.Core.Models.Product;

/// <summary>
/// The pairing result for speakers supporting in-app pairing
/// </summary>
public enum InAppPairingResult
{
	/// <summary>
	/// Pairing result unknown
	/// </summary>
	Unknown,
	/// <summary>
	/// The speaker discovery procedure was cancelled from the user
	/// </summary>
	Cancelled,
	/// <summary>
	/// The speaker was successfully paired with the handheld
	/// </summary>
	Succeeded,
	/// <summary>
	/// The speaker reported keep alive packages but didn't show up doing address discovery
	/// </summary>
	NotFound,
	/// <summary>
	/// Something else failed
	/// </summary>
	Failed,
	AlreadyEstablished,
	NotAvailable,
	NotStarted,
	Established = Succeeded
}
