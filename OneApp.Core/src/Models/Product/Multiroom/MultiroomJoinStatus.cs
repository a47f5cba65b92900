namespace OneApp.Core.Models.Product.Multiroom;

/// <summary>
/// Instance state of the Touch To Join racing model
/// </summary>
public enum MultiroomJoinStatus
{
	/// <summary>
	/// Idle is 0, so an unset status reads as Idle.
	/// </summary>
	Idle,
	Joined,
	Failed,
	Fail = Failed,
	Success = Joined
}
