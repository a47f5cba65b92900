namespace OneApp.Core.Models.Multiroom 
{
	/// <summary>
	/// None is 0 and is the default; TryConnect and TryDisconnect are states while a change is
	/// pending.
	/// </summary>
	public enum MultiroomState
	{
		None,
		Disconnected,
		Connected,
		TryDisconnect,
		TryConnect,
		Disabled,
		Leader,
		Ungrouped,
		AddProductsToExtendMultiroom,
		Blocked,
		Blocking,
		Connecting,
		ExpandCandidate,
		Follower,
		Handling,
		Hidden,
		IsFollower,
		Joining,
		Unavailable,
		Unreachable
	}
}
