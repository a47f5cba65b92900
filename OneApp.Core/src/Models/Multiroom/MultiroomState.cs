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
		Blocked,
		Blocking,
		Connecting,
		Handling,
		Hidden,
		Joining,
		Unavailable,
		// The player's multiroom list names a row's state by what the product is (GetState); its
		// cell and the player read the states it moves through.
		ExpandCandidate = Disconnected,
		Follower = Connected,
		IsFollower = Connected,
		Unreachable = Unavailable,
		// The design system's page shows it as its disabled multiroom cell.
		AddProductsToExtendMultiroom = Disabled
	}
}
