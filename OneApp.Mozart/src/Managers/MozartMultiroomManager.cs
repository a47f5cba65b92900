/*
 * Tracks one product's multiroom role (its leader, its followers and any pending expand or expand
 * removal) and sends multiroom commands through the product's Dranolor API. Commands return once
 * the request is accepted or rejected, and the lasting state changes come later from the
 * notification handler events subscribed in the constructor. Expand and unexpand record a pending
 * operation, push it to the follower's own manager and start a one-shot timer. A join notification
 * or power-off/standby clears the pending operation; otherwise the timeout checks the operation
 * and may publish a failure message and raise ExpandOperationTimedOut. The follower list is
 * refetched from the API on listener notifications and source changes.
 */
using System.Reactive.Linq;
using OneApp.Core.Enums.Multiroom;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Multiroom;
using OneApp.Logging;
using OneApp.Mozart.Api;
using OneApp.Mozart.Factories;
using OneApp.Mozart.Notifications;
using OneApp.Strings;
using OneApp.Core.Interfaces.Services;
using OneApp.Utilities.Debugging;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Timers;

namespace OneApp.Mozart.Managers;

internal class MozartMultiroomManager : IProductMultiroomManager
{
    private readonly MozartDranolorApi _api;
    private readonly ProductInfo     _productInfo;
    private readonly ProductType     _productType;
    private readonly IMozartNotificationHandler _mozartNotificationHandler;
    private readonly IProductList              _productResolver;
    private readonly ITimerFactory             _timerFactory;
    private readonly ITinyMessengerHub         _tinyMessengerHub;
    private readonly ILogger                   _logger             = LoggerFactory.CreateLogger("MozartMultiroomManager");

    /// <summary>
    /// The operation being waited on; MultiroomExpandOperation.None means nothing is pending, which
    /// is what IsExpandPending tests.
    /// </summary>
    private MultiroomExpandOperation 			_pendingExpandOperation;
    /// <summary>
    /// Only one timer is tracked; StartNewPendingTimer calls StopPendingTimer first, which disposes
    /// the previous timer before a new one is stored.
    /// </summary>
    private OneShotTimer?     					_pendingTimer;
    /// <summary>
    /// Products resolved from follower jabber ids. UpdateListenersAsync replaces this list, while
    /// the join handler clears or adds to it in place. Followers returns this same reference, so a
    /// caller holding it sees in-place edits but not a replacement.
    /// </summary>
    private List<IProduct>   					_listeners = [];
    /// <summary>
    /// Base expand timeout; StartNewPendingTimer doubles it for TV products, giving 50,000 ms
    /// instead of 25,000 ms.
    /// </summary>
    private TimeSpan          					_pendingOperationTimeout  = TimeSpan.FromSeconds(25);
    private bool            					_isFollower;
	
	public event EventHandler? FollowersChanged;
	public event EventHandler? LeaderChanged;
	public event EventHandler? IsExpandPendingChanged;
	public event EventHandler? ExpandOperationTimedOut;
	public event EventHandler<MultiroomJoinResult>? OnJoinResult;

	public MultiroomExpandOperation PendingExpandOperation
	{
		get => _pendingExpandOperation;
		set
		{
			// Assigning an equal operation raises no IsExpandPendingChanged, so repeated clears to
			// None stay silent.
			if (!_pendingExpandOperation.Equals(value))
			{
				_pendingExpandOperation = value;
				IsExpandPendingChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}

	public List<IProduct> Followers { get => _listeners; }
	public IProduct?      Leader    { get; set; }
	public bool           IsFollower {
		get => _isFollower;
		private set
		{
			_isFollower = value;
		}
	}
	
	/// <summary>
	/// True whenever at least one follower is known, independent of Leader or IsFollower.
	/// </summary>
	public bool IsLeader             => Followers.Any();
	public bool IsExpandPending      => !PendingExpandOperation.IsNone;
	public bool HasOwnBnrSource      { get; set; }
	public bool HasNoBnrSource       { get; set; }
	public bool HasFollowers         => Followers?.Any() == true;
	
	public MozartMultiroomManager(MozartDranolorApi api, 
		ProductInfo productInfo, 
		IMozartNotificationHandler mozartNotificationHandler,
		IProductList productResolver, 
		ITimerFactory  timerFactory, 
		ITinyMessengerHub tinyMessengerHub,
		OneShotTimer?  pendingTimer = null,
		IProduct? leader = null)
	{
		_api                        = api;
		_productInfo                = productInfo;
		// Resolved once here; only its TV capability is read, to pick the timeout multiplier.
		_productType                = MozartProductTypeFactory.GetByProductInfo(_productInfo);
		_mozartNotificationHandler  = mozartNotificationHandler;
		_productResolver            = productResolver;
		_timerFactory               = timerFactory;
		_tinyMessengerHub           = tinyMessengerHub;
		_pendingTimer               = pendingTimer;

		Leader                     = leader;
		_pendingExpandOperation    = MultiroomExpandOperation.None;

		// These subscriptions drive the state. Join results, listener changes, source changes and
		// power state each update Leader, IsFollower, the followers or the pending operation.
		_mozartNotificationHandler.OnDranolorJoinEvent                += MozartNotificationHandler_OnDranolorJoinEvent;
		_mozartNotificationHandler.OnGenericNotificationEvent        += MozartNotificationHandler_OnGenericNotificationEvent;
		_mozartNotificationHandler.OnSource                          += MozartNotificationHandler_OnSource;
		_mozartNotificationHandler.OnPowerStateEvent                 += MozartNotificationHandler_OnPowerStateEvent;		
	}
	public async Task<IProduct?> GetMasterProductAsync()
	{
		var masterResult = await _api.GetMaster();
		// Returns null when the call fails or carries no jid; otherwise the result is whatever the
		// product list resolves for that jid.
		if (!masterResult.IsSuccessful || masterResult?.Result?.Jid is not { } masterPlayerJid)
			return null;

		return _productResolver.ResolveByJabberId(masterPlayerJid);
	}

	public async Task<bool> ExpandAsync(string jabberId)
    {
		// Resolved before the request so it can appear in the failure log and be stored as the
		// follower of the pending operation.
		var followerProduct = _productResolver.ResolveByJabberId(jabberId);
		var expandResult = await _api.ExpandDranolor(jabberId);
		if (!expandResult.IsSuccessful)
		{
			_logger.Info($"Was not able to start expand from {_productInfo} to product {followerProduct}. BnrError is: {expandResult.ResponseError?.ToLogString()}");
			_tinyMessengerHub.Publish(new NotificationMessage(FeatureResources.BnrExpandFailed, NotificationType.Failure, CooldownDuration.SuperShort));
		}
		else
		{
			// Resolves this product by its own jabber id to act as leader of the pending
			// operation. If it cannot be resolved, ExpandStartedFrom returns false and no timer
			// starts, although the method still returns true.
			var leader = _productResolver.ResolveByJabberId(_productInfo?.JabberId);
			this.ExpandStartedFrom(leader, followerProduct);
		}
		// True only means the request was accepted; the real outcome arrives later through the
		// Dranolor join notification or the timeout.
		return expandResult.IsSuccessful;
    }

	public async Task<List<string>> GetPossiblePeersAsync()
	{
		var availableListenerResult = await _api.GetAvailableListeners();
		if(availableListenerResult.IsSuccessful)
		{
			// Returns raw jids without resolving them to products, so peers unknown to the product
			// list are included.
			return availableListenerResult.Result.Select(x => x.Jid).ToList();
		}
		return [];
	}
	
	public async Task<MultiroomJoinRequestResult> JoinSpecificProductAsync(string jabberId)
	{
		var joinResult = await _api.PostJoinDranolor(jabberId);
		if (!joinResult.IsSuccessful)
		{
			_logger.Warn($"Something went wrong joining dranolor with jabber id {jabberId} error {joinResult.ResponseError}");
			// Guid.Empty marks a failed request, but a successful reply without a request id also
			// yields Guid.Empty, so callers must check the flag.
			return new (false, Guid.Empty);
		}
		return new (true, joinResult.Result?.RequestID ?? Guid.Empty);
	}

	public async Task<bool> LeaveJoinedMultiroomAsync()
	{
		var leaveResult = await _api.LeaveDranolor();
		if (!leaveResult.IsSuccessful)
		{
			_logger.Warn($"Something went wrong leaving dranolor error {leaveResult.ResponseError}");
			return false;
		}
		// Local role is cleared only after the API accepts the leave; on failure Leader and
		// IsFollower keep their values.
		Leader     = null;
		IsFollower = false;
		return true;
	}

	public void TriggerUpdateListeners()
	{
		DebuggingTools.LogStackTrace_WhoCalledMe();
		// Fire and forget: the refresh runs in the background with exceptions only logged, so
		// Followers may still hold the old list when this returns.
		BackgroundTask.RunNonBlocking(UpdateListenersAsync(), ex =>
			{
				_logger.Error(ex, "Failed updating listeners");
			});
	}
	
	
    public async Task<bool> AllStandbyAsync()
    {
	    var requestResult = await _api.AllStandby();
	    if (!requestResult.IsSuccessful)
	    {
		    _logger.Warn($"Something went wrong getting all standby dranolor error {requestResult.ResponseError}");
		    return false;
	    }
	    return true;
	}
    
    public async Task<bool> GetIsDranolorEnabledAsync()
    {
	    var requestResult = await _api.GetDranolorEnabledAsync();
	    if (!requestResult.IsSuccessful)
	    {
		    _logger.Warn($"Something went wrong getting dranolor enabled dranolor error {requestResult.ResponseError}");
		    // A failed read reports false, the same as a product with Dranolor disabled.
		    return false;
	    }

	    return requestResult.Result.Enabled;
    }
    
    public async Task<bool> SetIsDranolorEnabledAsync(bool isDranolorEnabled)
    {
	    var requestResult = await _api.SetDranolorEnabledAsync(new MozartDranolorEnabled { Enabled = isDranolorEnabled });
	    if (!requestResult.IsSuccessful)
	    {
		    _logger.Warn($"Something went wrong setting dranolor enabled dranolor error {requestResult.ResponseError}");
		    return false;
	    }

	    return true;
    }
    
    public async Task<ValueTuple<int,int>> GetLatencyAsync()
    {
	    var requestResult = await _api.GetLatency();
	    if (!requestResult.IsSuccessful)
	    {
		    _logger.Warn($"Something went wrong getting latency dranolor error {requestResult.ResponseError}");
		    // A failed read returns (0, 0), which looks the same as both latencies really being
		    // zero.
		    return (0, 0);
	    }

	    return (requestResult.Result.WiredMs, requestResult.Result.WirelessMs);
    }
    
    public async Task<bool> SetLatencyAsync(int wiredMs, int wirelessMs)
    {
	    var requestResult = await _api.SetLatency(new MozartDranolorLatency(){ WiredMs = wiredMs, WirelessMs = wirelessMs });
	    if (!requestResult.IsSuccessful)
	    {
		    _logger.Warn($"Something went wrong setting latency dranolor error {requestResult.ResponseError}");
		    return false;
	    }

	    return true;
    }
    
    public async Task<bool> GetAirplayAsync()
    {
	    var requestResult = await _api.GetAirplayAllowed();
	    if (!requestResult.IsSuccessful)
	    {
		    _logger.Warn($"Something went wrong getting airplay dranolor error {requestResult.ResponseError}");
		    // A failed read reports false, the same as AirPlay not allowed.
		    return false;
	    }
	    return requestResult.Result.Allowed;
    }

    public async Task<bool> SetAirplayAsync(bool request)
    {
	    var requestResult = await _api.SetAirplayAllowed(new MozartDranolorAirplayAllowed() { Allowed = request});
	    if (!requestResult.IsSuccessful)
	    {
		    _logger.Warn($"Something went wrong setting airplay dranolor error {requestResult.ResponseError}");
		    return false;
	    }
	    return true;
    }

    public async Task<bool> UnexpandMultiroomAsync(string jabberId)
    {
		// Mirrors ExpandAsync: the follower is resolved up front, and the removal timer starts
		// only when this product resolves as leader.
		var followerProduct = _productResolver.ResolveByJabberId(jabberId);
		var removeResult = await _api.UnexpandDranolor(jabberId);
		if (!removeResult.IsSuccessful)
		{
			_logger.Info($"Was not able to start remove of expand from {_productInfo} to product {followerProduct?.LogName}. BnrError is from remove listener: {removeResult.ResponseError?.ToLogString()}");
			_tinyMessengerHub.Publish(new NotificationMessage(FeatureResources.BnrExpandRemoveFailed, NotificationType.Failure, CooldownDuration.SuperShort));
		}
		else
		{
			var leader = _productResolver.ResolveByJabberId(_productInfo?.JabberId);
			this.ExpandRemovalStartedFrom(leader, followerProduct);
		}

		return removeResult.IsSuccessful;
	}

	/// <summary>
	/// Returns false and starts nothing when no leader is given; otherwise the Remove operation
	/// replaces any pending one.
	/// </summary>
	public bool ExpandRemovalStartedFrom(IProduct? currentLeader, IProduct follower)
	{
		if (currentLeader != null)
		{
			_logger.Info($"Starting Expand removal operation of {_productInfo} from {currentLeader}");
			StartNewPendingTimer(new MultiroomExpandOperation(MultiroomExpandAction.Remove, currentLeader, follower));
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Called on a follower's manager by the leader's manager (StartNewPendingTimer and
	/// StopPendingTimer), so the follower reports the same pending state.
	/// </summary>
	public void UpdatePendingOperation(MultiroomExpandOperation operation)
	{
		PendingExpandOperation = operation;
	}

	/// <summary>
	/// Nothing is cleared; state here changes only through the commands and notifications above.
	/// </summary>
	public void ClearExperience()
	{
		// No clearing needed for self managed    
	}    
	
	private bool ExpandStartedFrom(IProduct? potentialLeader, IProduct follower)
    {
        if (potentialLeader != null)
        {
            _logger.Info($"Starting Expand operation to {_productInfo} from {potentialLeader}");
            StartNewPendingTimer(new MultiroomExpandOperation(MultiroomExpandAction.Add, potentialLeader, follower));
            return true;
        }

        return false;
    }

    private async Task UpdateListenersAsync()
    {
        var listenersResult = await _api.Listeners();
        if (listenersResult.IsSuccessful)
        {
	        // Jids the product list cannot resolve are dropped, so unknown followers never appear
	        // in Followers.
	        var newList = listenersResult.Result
		        .Select(x => _productResolver.ResolveByJabberId(x.Jid))
		        .Where(w => w != null)
		        .ToList()!;

	        // SequenceEqual is order-sensitive: the same followers returned in a different order
	        // still raise FollowersChanged.
	        var isSame = _listeners.SequenceEqual(newList);
            _listeners = newList;
            
            if (!isSame)
            {
	            FollowersChanged?.Invoke(this, EventArgs.Empty);
			}
        }
    }

    private void MozartNotificationHandler_OnDranolorJoinEvent(object? sender, NotificationEventArgs<MozartDranolorJoinResult> e)
	{
		var resultNotification = e.Notification;
		
		// OnJoinResult fires for every notification, before local state changes. Unknown statuses
		// map to Failed and unknown errors to null.
		this.OnJoinResult?.Invoke(this, new MultiroomJoinResult(
			this.ConvertStatus(resultNotification.Status),
			resultNotification.RequestID,
			this.ConvertError(resultNotification.Error)
		));
		
		switch (resultNotification.Status)
		{
			case MozartDranolorJoinResultStatus.Failed:
				_logger.Warn($"Dranolor joined failed {resultNotification.Error}");
				Leader     = null;
				IsFollower = false;
				this.StopPendingTimer(MultiroomExpandOperation.None);
				break;
			case MozartDranolorJoinResultStatus.Idle:
				Leader     = null;
				IsFollower = false;
				this.StopPendingTimer(MultiroomExpandOperation.None);
				break;
			case MozartDranolorJoinResultStatus.Joined:
				// Standard join: this product became a follower and Jid names its leader, so its
				// own follower list is emptied.
				if (resultNotification.Type == MozartDranolorJoinResultType.Standard)
				{
					var leaderJabberId = resultNotification.Jid;
					_listeners.Clear();
					var newLeader = _productResolver.ResolveByJabberId(leaderJabberId);
					if (newLeader != null)
					{
						Leader = newLeader;
						IsFollower = true;
						this.LeaderChanged?.Invoke(this, EventArgs.Empty);
						_logger.Info("Product " + _productInfo?.FriendlyName + " became follower of " + newLeader.FriendlyName);
					}

					// The timer stops even when the leader jid cannot be resolved and Leader stays
					// unchanged.
					this.StopPendingTimer(MultiroomExpandOperation.None);
				}
				else if (resultNotification.Type == MozartDranolorJoinResultType.Expand)
				{
					IsFollower = false;
					var followerJabberId = resultNotification.Jid;
					var followerProduct  = _productResolver.ResolveByJabberId(followerJabberId);

					// The timer stops only for a newly added follower. A repeated notification for
					// a known follower leaves the pending operation running, yet FollowersChanged
					// is still raised below.
					if (followerProduct != null && !_listeners.Contains(followerProduct))
					{
						_logger.Info("Product " + Leader?.FriendlyName + " expanded to " + followerProduct?.FriendlyName);
						_listeners.Add(followerProduct);
						// Passing the follower lets StopPendingTimer reset that follower's pending
						// state too. The null leader only affects that reset.
						this.StopPendingTimer(new MultiroomExpandOperation(MultiroomExpandAction.Add, null, followerProduct));
					}

					this.FollowersChanged?.Invoke(this, EventArgs.Empty);
				}
				break;
			}
		}

		private MultiroomJoinStatus ConvertStatus(MozartDranolorJoinResultStatus status)
		{
			return status switch
			{
				MozartDranolorJoinResultStatus.Idle => MultiroomJoinStatus.Idle,
				MozartDranolorJoinResultStatus.Failed   => MultiroomJoinStatus.Failed,
				MozartDranolorJoinResultStatus.Joined   => MultiroomJoinStatus.Joined,
				_             => MultiroomJoinStatus.Failed
			};
		}
		
		private MultiroomJoinError? ConvertError(MozartDranolorJoinResultError error)
		{
			return error switch
			{
				MozartDranolorJoinResultError.Alone      => MultiroomJoinError.Alone,
				MozartDranolorJoinResultError.Busy       => MultiroomJoinError.Busy,
				MozartDranolorJoinResultError.Missing    => MultiroomJoinError.Missing,
				MozartDranolorJoinResultError.Timeout    => MultiroomJoinError.Timeout,
				MozartDranolorJoinResultError.Leaderless => MultiroomJoinError.Leaderless,
				MozartDranolorJoinResultError.Silent     => MultiroomJoinError.Silent,
				MozartDranolorJoinResultError.Rejected   => MultiroomJoinError.Rejected,
				_ => null
			};
		}

		private void MozartNotificationHandler_OnGenericNotificationEvent(object? sender, NotificationEventArgs<MozartWebsocketNotificationTagValue> e)
		{
			if (e.Notification == MozartWebsocketNotificationTagValue.DranolorListeners)
			{
				this.TriggerUpdateListeners();
			}
		}

		private void StartNewPendingTimer(MultiroomExpandOperation expandOperation)
		{
			this.StopPendingTimer(expandOperation);
			// Example: a TV product gets 2 * 25,000 = 50,000 ms and any other product 25,000 ms.
			var timeoutMilliseconds = (_productType.Capabilities.TypeCapabilities.IsTvProduct ? 2 : 1) * (int)_pendingOperationTimeout.TotalMilliseconds;
			_logger.Debug(() => $"Starting expand timer for operation: {expandOperation}, timeout={timeoutMilliseconds}ms");
			this.PendingExpandOperation = expandOperation;
            // The follower's manager gets the same operation so both sides show the expand as
            // pending.
            expandOperation?.Follower?.Multiroom.UpdatePendingOperation(expandOperation);
            // The operation is handed to the timer as state and comes back as obj in
            // OnExpandOperationTimedOut.
            _pendingTimer = _timerFactory.CreateOneShotTimer(OnExpandOperationTimedOut, expandOperation, timeoutMilliseconds);
		}

		private void StopPendingTimer(MultiroomExpandOperation? expandOperation)
		{
			this.PendingExpandOperation ??= new MultiroomExpandOperation(MultiroomExpandAction.None, null, null);
			_pendingTimer?.Dispose();
			this.PendingExpandOperation = MultiroomExpandOperation.None;
			// The follower's manager is reset with a None action, whatever operation it had
			// stored.
			expandOperation?.Follower?.Multiroom.UpdatePendingOperation(new MultiroomExpandOperation(MultiroomExpandAction.None, null, null));
		}

		private void OnExpandOperationTimedOut(object? obj)
		{
			// If a join notification or power event already cleared the pending operation, the
			// timeout does nothing.
			if (IsExpandPending)
			{
				var generateTimedOutEvent = false;
				if (obj is MultiroomExpandOperation expand)
				{
					// Anything other than true, including null, counts as failure: a failure
					// message is published if one exists and the timeout event is raised.
					// StopPendingTimer runs in both cases.
					if (expand.CheckIsSucceeded(_logger) != true)
					{
						generateTimedOutEvent = true;
						var message = expand.GetFailureNotificationMessage();
						if (message is not null)
						{
							_tinyMessengerHub.Publish(message);
						}
					}
					StopPendingTimer(expand);
				}

				if (generateTimedOutEvent)
				{
					this.ExpandOperationTimedOut?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		private void MozartNotificationHandler_OnSource(object? sender, NotificationEventArgs<MozartSource> e)
		{
			if(e != null && e.Notification != null)
			{
				var source = e.Notification;
				_logger.Warn("source changed " + source.Type.Value);
				// A "dranolor" source type means this product is playing a group stream from a
				// leader; any other source ends following.
				IsFollower = source.Type.Value == "dranolor";
				if (!IsFollower)
				{
					Leader = null;
				}

				// Every source change also refetches the followers, whatever the new source type.
				this.TriggerUpdateListeners();
			}
		}
		
		private void MozartNotificationHandler_OnPowerStateEvent(object? sender, NotificationEventArgs<MozartPowerStateEnum> e)
		{
			// Off or Standby ends following and drops any pending operation, but leaves the
			// follower list as it is.
			if(e.Notification?.Value is MozartPowerStateEnumValue.Off 
			   or MozartPowerStateEnumValue.Standby)
			{
				Leader     = null;
				IsFollower = false;
				this.StopPendingTimer(MultiroomExpandOperation.None);
			}
		}
	}
