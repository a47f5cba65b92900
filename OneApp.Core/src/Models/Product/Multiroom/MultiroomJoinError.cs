namespace OneApp.Core.Models.Product.Multiroom;

/// <summary>
/// Enumeration of possible touch to join error states
/// </summary>
public enum MultiroomJoinError
{
	/// <summary>
	/// Ok is 0, so an unset error reads as Ok.
	/// </summary>
	Ok,
	/// <summary>
	/// Touch to join action already under way
	/// </summary>
	Busy,
	Leaderless,
	Alone,
	Silent,
	Missing,
	Rejected,
	Timeout
}
