using OneApp.Core.Models.Product.Multiroom;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// The interface for the product multiroom manager.
/// </summary>
public interface IProductMultiroomManager
{
	/// <summary>
	/// Triggered when the leader has changed in the multiroom.
	/// </summary>
	event EventHandler LeaderChanged;
	/// <summary>
	/// Triggered when the followers has changed in the multiroom.
	/// </summary>
	event EventHandler FollowersChanged;
	/// <summary>
	/// Triggered when the Is Expand Pending status has changed.
	/// </summary>
	event EventHandler IsExpandPendingChanged;
	/// <summary>
	/// Triggered when the a pending expand operation has timed out.
	/// </summary>
	event EventHandler ExpandOperationTimedOut;
	/// <summary>
	/// Triggered when a response is received from a Join request.
	/// </summary>
	event EventHandler<MultiroomJoinResult> OnJoinResult;
	/// <summary>
	/// Gets the pending expand operation, if any.
	/// </summary>
	MultiroomExpandOperation PendingExpandOperation { get; }
	/// <summary>
	/// Gets the list of followers.
	/// </summary>
	List<IProduct> Followers { get; }
	/// <summary>
	/// Gets the leader of the multiroom.
	/// </summary>
	IProduct Leader { get; }
	/// <summary>
	/// Gets a value indicating whether the current product is a follower.
	/// </summary>
	bool IsFollower { get; }
	/// <summary>
	/// Gets a value indicating whether the current product is the leader.
	/// </summary>
	bool IsLeader { get; }
	/// <summary>
	/// Gets a value indicating whether an expand operation is pending.
	/// </summary>
	bool IsExpandPending { get; }
	/// <summary>
	/// Gets a value indicating whether there is no BNR source.
	/// </summary>
	bool HasNoBnrSource { get; }
	/// <summary>
	/// Gets a value indicating whether there is an own BNR source.
	/// </summary>
	bool HasOwnBnrSource { get; }
	/// <summary>
	/// Gets a value indicating whether there are followers.
	/// </summary>
	bool HasFollowers { get; }
	/// <summary>
	/// Gets the master product asynchronously.
	/// </summary>
	Task<IProduct> GetMasterProductAsync();
	/// <summary>
	/// Joins a specific product to the multiroom asynchronously.
	/// </summary>
	Task<MultiroomJoinRequestResult> JoinSpecificProductAsync(string jabberId);
	/// <summary>
	/// Leaves the joined multiroom asynchronously.
	/// </summary>
	Task<bool> LeaveJoinedMultiroomAsync();
	/// <summary>
	/// Unexpands the multiroom asynchronously.
	/// </summary>
	Task<bool> UnexpandMultiroomAsync(string jabberId);
	/// <summary>
	/// Gets the list of possible peers asynchronously.
	/// </summary>
	Task<List<string>> GetPossiblePeersAsync();
	/// <summary>
	/// Expands the multiroom asynchronously.
	/// </summary>
	Task<bool> ExpandAsync(string jabberId);
	/// <summary>
	/// Triggers an update of the listerners.
	/// </summary>
	void TriggerUpdateListeners();
	/// <summary>
	/// Standbys all products asynchronously.
	/// </summary>
	Task<bool> AllStandbyAsync();
	/// <summary>
	/// Gets the value indicating whether Dranolor presence is enabled asynchronously.
	/// </summary>
	Task<bool> GetIsDranolorEnabledAsync();
	/// <summary>
	/// Sets the value indicating whether Dranolor presence is enabled asynchronously.
	/// </summary>
	Task<bool> SetIsDranolorEnabledAsync(bool isDranolorEnabled);
	/// <summary>
	/// Gets the latency asynchronously.
	/// </summary>
	Task<(int WiredMs, int WirelessMs)> GetLatencyAsync();
	/// <summary>
	/// Sets the latency asynchronously.
	/// </summary>
	Task<bool> SetLatencyAsync(int wiredMs, int wirelessMs);
	/// <summary>
	/// Gets the value indicating whether airplay is allowed asynchronously.
	/// </summary>
	Task<bool> GetAirplayAsync();
	/// <summary>
	/// Sets the value indicating whether airplay is allowed asynchronously.
	/// </summary>
	Task<bool> SetAirplayAsync(bool allowed);
	/// <summary>
	/// Updates the pending expand operation.
	/// </summary>
	void UpdatePendingOperation(MultiroomExpandOperation operation);
	/// <summary>
	/// Clears the current experience state.
	/// </summary>
	void ClearExperience();
}
