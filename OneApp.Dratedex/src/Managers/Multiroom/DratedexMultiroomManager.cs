/*
 * Tracks this product's multiroom expand state: the product it takes its source from (Leader) and
 * the products listening to it (Followers). Notification handlers and a lazily built snapshot turn
 * jabber IDs into products through the resolver and wrap them in a ProductSourceInfo. Every new
 * snapshot goes through the private ProductSourceInfo setter, which raises LeaderChanged and
 * FollowersChanged, asks added or removed listeners to refresh their active source, and clears any
 * pending expand operation. ExpandAsync and UnexpandMultiroomAsync send zone API requests and, on
 * success, start a one-shot timer; the follower's manager holds a copy of the pending operation
 * until the timer callback or the next snapshot clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Notification;
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Dratedex.Api.Zone;
using OneApp.Dratedex.Api.Zone.Resources.Source;
using OneApp.Dratedex.Api.Zone.Resources.Source.ActiveSources;
using OneApp.Dratedex.Managers.Playback;
using OneApp.Logging;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Multiroom;
using OneApp.Dratedex.Models.Source;
using OneApp.Utilities;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Timers;
using OneApp.Core;
using NotificationType = OneApp.Core.Models.Messaging.NotificationType;
using ProductInfo = OneApp.Core.Models.Product.ProductInfo;

namespace OneApp.Dratedex.Managers.Multiroom
{
    public class DratedexMultiroomManager : IProductMultiroomManager
    {
        private readonly ILogger _logger = LoggerFactory.CreateLogger("DratedexMultiroomManager");
        private readonly ZoneApi            _zoneApi;
        private readonly ProductInfo        _productInfo;
        private readonly ProductType        _productType;
        private readonly IDratedexActiveSourceHandler _dratedexActiveSourceHandler;
        /// <summary>
        /// Every Convert overload and each snapshot resolves jabber IDs to products through this
        /// list.
        /// </summary>
        private readonly IProductList        _resolver;
        private readonly ITinyMessengerHub   _messengerHub;
        private readonly ITimerFactory       _timerFactory;
        private readonly CommandManager      _commandManager;

        /// <summary>
        /// Null until ProductSourceInfo is first read or assigned; the getter builds it from the
        /// active source handler and keeps it until the setter replaces it.
        /// </summary>
        private ProductSourceInfo       _productSourceInfo;
        private MultiroomExpandOperation _pendingExpandOperation;
        private OneShotTimer             _pendingTimer;
        /// <summary>
        /// Base timeout for a pending expand; StartNewPendingTimer doubles it for TV products, e.g.
        /// 2 × 25000 = 50000 ms.
        /// </summary>
        private TimeSpan                 _pendingOperationTimeout = TimeSpan.FromSeconds(25);
        /// <summary>
        /// Set by GetExpandPotentialFromBnrAsync; once set, the lazy snapshot takes listeners from
        /// it instead of from the active source handler.
        /// </summary>
        private ActiveSources            _activeSources;
        
        public event EventHandler LeaderChanged;
        public event EventHandler FollowersChanged;
        public event EventHandler IsExpandPendingChanged;
        public event EventHandler ExpandOperationTimedOut;
        public event EventHandler<MultiroomJoinResult> OnJoinResult;

        public DratedexMultiroomManager(
            ZoneApi zoneApi,
            ProductInfo productInfo,
            ProductType productType,
            IDratedexActiveSourceHandler dratedexActiveSourceHandler,
            IProductList resolver,
            IRalvinexNotifyClient notifyClient,
            ITinyMessengerHub messengerHub,
            ITimerFactory timerFactory,
            CommandManager commandManager)
        {
            _zoneApi = zoneApi;
            _productInfo = productInfo;
            _productType = productType;
            _dratedexActiveSourceHandler = dratedexActiveSourceHandler;
            _resolver = resolver;
            _messengerHub = messengerHub;
            _timerFactory = timerFactory;
            _commandManager = commandManager;

            // Each notification builds a complete new ProductSourceInfo and hands it to
            // SetProductSourceInfo rather than patching the current one.
            notifyClient.SourceExperienceChangedNotification += HandleSourceExperienceChangedNotification;
            notifyClient.SourceChangedNotification += HandleSourceChangedNotification;
            notifyClient.ShutdownNotification += NotifyClient_ShutdownNotification;

            OnJoinResult?.Invoke(this, new MultiroomJoinResult(MultiroomJoinStatus.Failed, Guid.Empty));
        }
        
        #region Public API

        /// <summary>
        /// Pending is true only when an operation is set and is not None; while no operation has
        /// been set yet (null), the initial state reports not pending.
        /// </summary>
        public bool IsExpandPending => !(PendingExpandOperation?.IsNone ?? true);
        /// <summary>
        /// If the snapshot's Listeners is null, for example after a standby shutdown, an empty list
        /// is returned.
        /// </summary>
        public List<IProduct> Followers => ProductSourceInfo?.Listeners ?? [];
        /// <summary>
        /// Null whenever the source is this product's own or there is no active source; the getter
        /// builds a snapshot on first use, so this never reads a null snapshot.
        /// </summary>
        public IProduct        Leader => ProductSourceInfo.HasSourceFromOtherProduct ? ProductSourceInfo.Source : null;
        public bool            IsFollower => ProductSourceInfo.HasSourceFromOtherProduct;
        /// <summary>
        /// Uses the same test as HasFollowers: true as soon as one listener is present.
        /// </summary>
        public bool            IsLeader => Followers?.Any() ?? false;
        public bool            HasOwnBnrSource => ProductSourceInfo.HasOwnSource;
        public bool            HasNoBnrSource => ProductSourceInfo.HasNoActiveSource;
        public bool            HasFollowers => Followers?.Any() ?? false;

        public async Task<bool> ExpandAsync(string jabberId)
        {
            var expandStarted = false;
            
            // A null or empty jabberId sends no request, publishes nothing and returns false.
            if (!string.IsNullOrEmpty(jabberId))
            {
                var expandRequest = _zoneApi?.ActiveSourcesResource.BuildExpandExperienceRequest(jabberId);              
                // A null zone API or request builder result also returns false, but without the
                // alarm notification.
                if (expandRequest == null)
                    return false;

                var response = await expandRequest.ExecuteAsync(0, 100, false);
                expandStarted = response.IsSuccessful;
                if (!expandStarted)
                {
                    // On failure the BNR error is logged and an alarm with a long cooldown is
                    // published; no timer is started.
                    _logger.Info($"Was not able to start expand from {_productInfo} to product {jabberId}. BnrError is: {response.Error?.ToLogString()}");
                    _messengerHub.Publish(new NotificationMessage(Strings.FeatureResources.BnrExpandFailed, NotificationType.Alarm, CooldownDuration.Long));
                }
                else
                {
                    // The snapshot's Product is this product, resolved from its own jabber ID. The
                    // local named follower therefore holds this product, which is passed as the
                    // potential leader of the Pair operation.
                    var follower = ProductSourceInfo?.Product;
                    // The result of ExpandStartedFrom is not used. If this product does not
                    // resolve, no timer starts, but true is still returned.
                    ExpandStartedFrom(follower,_resolver.ResolveByJabberId(jabberId));
                }
            }
            return expandStarted;
        }
        
        public async Task<List<string>> GetPossiblePeersAsync()
        {
            // Also replaces _activeSources, which changes where the next lazy snapshot takes its
            // listeners from.
            return await GetExpandPotentialFromBnrAsync();
        }
        
        public Task<MultiroomJoinRequestResult> JoinSpecificProductAsync(string jabberId)
        {
            // Returns a failed result with an empty Guid through DebugTask.ShouldNotBeCalledAsync.
            return DebugTask.ShouldNotBeCalledAsync(new MultiroomJoinRequestResult(false, Guid.Empty));

        }

        public Task<bool> LeaveJoinedMultiroomAsync()
        {
            // Reports success without sending any request.
            return Task.FromResult(true);
        }

        public void TriggerUpdateListeners() { }

        public async Task<bool> UnexpandMultiroomAsync(string jabberId)
        {
            // Two requests are used: one removes the listener from this product's active sources,
            // the other clears the target product's primary experience.
            var removeExpandRequest = _zoneApi?.ActiveSourcesResource.BuildDeleteListenerRequest(jabberId);
            if (removeExpandRequest==null)
                return false;

            var product = _resolver.ResolveByJabberId(jabberId);
            // The cast gives null when the target's Multiroom is not a DratedexMultiroomManager;
            // then only the listener removal is sent.
            var clearPrimaryExperienceRequest = ((product?.Multiroom as DratedexMultiroomManager)?.BuildClearPrimaryExperienceRequest());
            // The two requests run one after the other, and the second runs even when the first
            // succeeded.
            var removeResult = await removeExpandRequest.ExecuteAsync(0, 100, false);
            var removePrimaryResult = clearPrimaryExperienceRequest != null
                                          ? await clearPrimaryExperienceRequest.ExecuteAsync(0, 100, false)
                                          : null;
            // Removal counts as started if either request succeeds. For example, a failed listener
            // removal with a successful clear still returns true and starts an Unpair timer.
            var removeExpandStarted = removeResult.IsSuccessful || (removePrimaryResult != null && removePrimaryResult.IsSuccessful);
            if (!removeExpandStarted)
            {
                // Only the listener removal error is logged; the error from the clear request is
                // not included.
                _logger.Info($"Was not able to start remove of expand from {_productInfo} to product {product?.LogName}. BnrError is from remove listener: {removeResult.Error?.ToLogString()}");
                _messengerHub.Publish(new NotificationMessage(Strings.FeatureResources.BnrExpandRemoveFailed, NotificationType.Alarm, CooldownDuration.Long));
            }
            else
            {
                var currentLeader = ProductSourceInfo?.Product;
                // currentLeader is this product's own snapshot entry; ExpandRemovalStartedFrom
                // compares it with Leader and only warns on a mismatch.
                ExpandRemovalStartedFrom(currentLeader, product);
            }
            return removeExpandStarted;
        }

        public Task<bool> AllStandbyAsync()
        {
            // Should never be called - DRATEDEX is never master product
            return DebugTask.ShouldNotBeCalledAsync(false);
        }

        public Task<bool> GetIsDranolorEnabledAsync()
        {
            // Answered from static capabilities for this product; no request is sent.
            return Task.FromResult(_productType.Capabilities.DranoLorCapabilities.IsContentAware(_productInfo));
        }

        public Task<bool> SetIsDranolorEnabledAsync(bool isDranolorEnabled)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }

        public Task<(int WiredMs, int WirelessMs)> GetLatencyAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync((0,0));
        }

        public Task<bool> SetLatencyAsync(int wiredMs, int wirelessMs)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }

        public Task<bool> GetAirplayAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }

        public Task<bool> SetAirplayAsync(bool request)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }

        public void UpdatePendingOperation(MultiroomExpandOperation operation)
        {
            // StartNewPendingTimer and StopPendingTimer call this on the follower's manager, so
            // leader and follower report the same pending state.
            PendingExpandOperation = operation;
        }

        public void ClearExperience()
        {
            // Runs in the background; the response is not observed, and nothing happens when no
            // request can be built.
            var clearExperienceRequest = BuildClearPrimaryExperienceRequest();
            if (clearExperienceRequest != null)
                 BackgroundTask.RunNonBlocking(clearExperienceRequest.ExecuteAsync(0,100,false), true);
        }

        public Task<IProduct> GetMasterProductAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<IProduct>(null);
        }

        

        #endregion

        protected ProductSourceInfo ProductSourceInfo
        {
            get
            {
                if (_productSourceInfo == null)
                {
                    // The snapshot's Product is always this product, resolved by its own jabber
                    // ID.
                    var product = _resolver.ResolveByJabberId(_productInfo?.JabberId);
                    var sourceId = _dratedexActiveSourceHandler?.ActiveSource?.SourceProductJid;
                    // Listeners come from the last active sources response if one was fetched;
                    // otherwise they come from the active source handler.
                    var listenerInfo = _activeSources != null
                                           ? Convert(_activeSources.PrimaryExperience?.Listeners?.GetListeners())
                                           : Convert(_dratedexActiveSourceHandler?.ActiveSource?.Listeners);
                    
                    // No source ID gives a null source. Then HasSourceFromOtherProduct decides
                    // whether Leader is null.
                    var source = Convert(sourceId);

                    _logger.Debug(() => $"Multiroom listeners changed: {listenerInfo?.Count()} amount");
                    
                    _productSourceInfo = new ProductSourceInfo(product, source, listenerInfo);
                }
                    
                return _productSourceInfo;
            }

            private set
            {
                // State and events change only when the new snapshot differs by Equals; an equal
                // snapshot still reaches the timer reset below.
                if (_productSourceInfo == null || !_productSourceInfo.Equals(value))
                {
                    var previousSource = _productSourceInfo;
                    _productSourceInfo = value;

                    // LeaderChanged fires on the first assignment and whenever the source differs
                    // from the previous one.
                    if (previousSource == null || !previousSource.HasSameSource(value))
                    {
                        _logger.Trace(()=> $"Leader changed to {value.Product}");
                        LeaderChanged?.Invoke(this, EventArgs.Empty);
                    }

                    // Listener changes are only compared against an existing snapshot, so an
                    // assignment made while the cache is null raises no FollowersChanged.
                    if (previousSource != null && !previousSource.HasSameListeners(value ) )
                    {
                        // Products that were listeners and are no longer listeners refresh their
                        // active source in the background; failures are only logged.
                        foreach (var product in previousSource.ListenerDifference(value))
                        {
                            if (product == null) continue;
                            BackgroundTask.RunNonBlocking(
                                                          product.Sources.GetActiveSourceAsync(),
                                                          ex => _logger.Error("Failed to get active source"));
                        }

                        // Newly added listeners refresh too, so both sides of a changed link
                        // update their own source state.
                        foreach (var product in value.ListenerDifference(previousSource))
                        {
                            if (product == null) continue;
                            BackgroundTask.RunNonBlocking(
                                product.Sources.GetActiveSourceAsync(),
                                ex => _logger.Error("Failed to get active source"));

                        }
                        _logger.Trace(() => $"Followers changed to [{string.Join(",", value.Listeners?.Select(p => p) ?? new List<IProduct>())}]");
                        FollowersChanged?.Invoke(this, EventArgs.Empty);
                    }
                    _logger.Debug(()=>$"New product source info for leader {Leader?.FriendlyName}: {value}");
                }
                
                // Runs on every assignment, even an equal one. Any notification therefore ends the
                // pending operation and disposes its timer before the timeout can report a
                // failure. The operation passed names this product as follower, so its manager's
                // copy is reset as well.
                StopPendingTimer(new MultiroomExpandOperation(MultiroomExpandAction.None,_productSourceInfo.Product,_resolver.ResolveByJabberId(_productInfo?.JabberId)));
            }
        }

        private void SetProductSourceInfo(ProductSourceInfo product, ListenerError listenErrors=null)
        {
            // The snapshot is applied even when a listener error came with it; the error is only
            // logged afterwards.
            ProductSourceInfo = product;
            if (listenErrors != null)
            {
                _logger.Error($"Product {_productInfo} returned a Listener error: {listenErrors}");
            }
        }

        private void HandleSourceExperienceChangedNotification(object sender, NotificationEventArgs<SourceExperienceChangedNotification> e)
        {
            var notification = e.Notification;
            // A notification without data leaves the state unchanged.
            if (notification?.Data == null)
                return;

            _logger.Info("SourceExperienceChangedNotification: Source name="+notification.Data.PrimaryExperience?.Source?.FriendlyName);
            var sourceJabberId = e.Notification?.Data?.PrimaryExperience?.Source?.Product?.JId;
            var listeners      = Convert(e.Notification?.Data?.PrimaryExperience?.Listeners);

            var listenerError  = notification.Data.PrimaryExperience?.ListenerError;
            // The listener error's jabber ID is resolved to a product and passed as the fourth
            // argument alongside own product, source and listeners.
            var product        = new ProductSourceInfo(Convert(_productInfo?.JabberId),Convert(sourceJabberId),listeners,Convert(listenerError?.Jid));
            _logger.Debug(() => $"Multiroom listeners changed from HandleSourceExperienceChangedNotification: {listeners?.Count} amount");
            SetProductSourceInfo(product, listenerError);
            
        }

        private void HandleSourceChangedNotification(object sender, NotificationEventArgs<SourceChangedNotification> e)
        {
            var notification = e.Notification;
            if (notification == null)
                return;

            // Products with the legacy source format send a single delimited string instead of a
            // structured primary experience.
            if (_productType.Capabilities.BnrCapabilities.BnrUsesLegacySourceRepresentation)
            {
                // The string is split on ':' and the second field is used as the jabber ID. For
                // example, "a:b:c" yields "b"; a string without ':' yields an empty source and no
                // listeners.
                var parts   = e.Notification?.Data?.PrimmaryLegacy?.Split(':');
                var source  = parts is { Length: >= 2 } ? parts[1] : string.Empty;
                var listeners = !string.IsNullOrEmpty(source) ? [source ] : new List<string>();
                var legacyListenerList = Convert(listeners);
                _logger.Debug(() => $"Multiroom listeners changed from HandleSourceChangedNotification 1: {legacyListenerList?.Count} amount");
                // In the legacy form the one ID serves as the snapshot's product, its source and
                // its only listener.
                SetProductSourceInfo(new ProductSourceInfo(Convert(source),Convert(source),legacyListenerList,null));
            }
            else
            {
                _logger.Debug(()=>"SourceChangedNotification: Source name="+notification?.Data?.PrimaryExperience?.Source?.FriendlyName);
                var sourceJabberId = e.Notification?.Data?.PrimaryExperience?.Source?.Product?.JId;
                var listeners      = Convert(e.Notification?.Data?.PrimaryExperience?.Listeners);
                // The local named leader holds this product's own entry, as in every other
                // snapshot.
                var leader         = Convert(_productInfo?.JabberId);
                var source         = Convert(sourceJabberId);
                _logger.Debug(() => $"Multiroom listeners changed from HandleSourceChangedNotification 2: {listeners?.Count} amount");
                SetProductSourceInfo(new ProductSourceInfo(leader,source, listeners));
            }
        }

        private void NotifyClient_ShutdownNotification(object sender, NotificationEventArgs<ShutdownNotification> e)
        {
            var notification = e.Notification?.Data;
            if (notification == null)
                return;

            // Only reasons containing "standby" (case-insensitive) are handled; a null reason
            // compares as false and is ignored.
            if (notification.Reason?.IndexOf("standby", StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                // Keeps this product but drops source and listeners, so Leader becomes null and
                // IsFollower becomes false.
                SetProductSourceInfo(new ProductSourceInfo(Convert(_productInfo?.JabberId),null,null));
                // Raised explicitly because the setter raises FollowersChanged only when the
                // listener comparison finds a difference.
                FollowersChanged?.Invoke(this, EventArgs.Empty);
                // Clears this manager's pending operation even when the setter made no change.
                StopPendingTimer(MultiroomExpandOperation.None);
            }
        }

        
        private async Task<List<string>> GetExpandPotentialFromBnrAsync()
        {
            var request = _zoneApi?.ActiveSourcesResource.BuildGetRequest();
            // Returns null rather than an empty list both here and on a failed response, so
            // callers must handle null.
            if (request == null)
                return null;

            var response = await request.ExecuteAsync(0, 100, false);
            if (response.IsSuccessful)
            {
                // The response body is kept so that later lazy snapshots use its listener list.
                _activeSources = response.Body();
                var   allListenerIds  = _activeSources?.PrimaryExperience?.Listeners?.GetLinkableListenerIds();
                // Removes this product's own jabber ID from the linkable listeners.
                var   canExpandTo = allListenerIds?.Where(s => s != _productInfo?.JabberId).ToList();
                // The count only affects logging; the list is returned untrimmed.
                if (canExpandTo?.Count > 20)
                {
                    _logger.Debug(()=> $"Product {_productInfo} can expand to {canExpandTo.Count} products");
                }
                return canExpandTo;
            }

            _logger.Info($"Failed to call ActiveSource and obtain expand targets: {response.Error?.ToLogString()}");
            return null;

        }

        private IProduct Convert(string jabberId)
        {
            // A null ID gives null without calling the resolver.
            return jabberId != null ? _resolver.ResolveByJabberId(jabberId) : null;
        }
        
        private static readonly List<IProduct> _sEmptyList = new List<IProduct>();
        private List<IProduct> Convert(IEnumerable<string> jabberIds)
        {
            // A null input returns one shared static list, so the same instance reaches every such
            // caller. IDs that do not resolve are dropped, so the count can be lower than the
            // input.
            return jabberIds != null ? jabberIds.Select(Convert)?.Where(x => x != null)?.ToList() : _sEmptyList;
        }

        private void StartNewPendingTimer(MultiroomExpandOperation expandOperation)
        {
            // Any earlier timer and pending state are cleared first, so only one operation is
            // pending at a time.
            StopPendingTimer(expandOperation);
            var multiplier = _productType.Capabilities.TypeCapabilities.IsTvProduct ? 2 : 1;
            var timeoutMilliseconds = multiplier * (int)_pendingOperationTimeout.TotalMilliseconds;
            _logger.Debug(() => $"Starting expand timer for operation: {expandOperation}, timeout={timeoutMilliseconds}ms");
            PendingExpandOperation = expandOperation;

            var follower =expandOperation.Follower;
            // The follower's manager receives the same operation so its IsExpandPending matches.
            follower?.Multiroom.UpdatePendingOperation(expandOperation);
            // The operation is passed as the timer state, which the timeout callback reads back as
            // obj.
            _pendingTimer = _timerFactory.CreateOneShotTimer(OnExpandOperationTimedOut, expandOperation, timeoutMilliseconds);
        }    
        
        private void StopPendingTimer(MultiroomExpandOperation expandOperation)
        {
            _pendingTimer?.Dispose();
            // Resets this manager's state even if no timer was running.
            PendingExpandOperation = MultiroomExpandOperation.None;
            var follower =expandOperation.Follower;
            if (follower != null)
            {
                // The follower receives a fresh None operation without products, not the shared
                // None value.
                var pendingExpandOperation = new MultiroomExpandOperation(MultiroomExpandAction.None, null, null);
                follower.Multiroom.UpdatePendingOperation(pendingExpandOperation);
            }
        }
        
        public MultiroomExpandOperation PendingExpandOperation
        {
            get => _pendingExpandOperation;
            set
            {
                // IsExpandPendingChanged fires only on an actual change; setting an equal
                // operation is silent.
                if (_pendingExpandOperation == null || !_pendingExpandOperation.Equals(value))
                {
                    _pendingExpandOperation = value;
                    IsExpandPendingChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private bool ExpandStartedFrom(IProduct potentialLeader, IProduct follower)
        {
            // Without a leader, no timer starts and the caller receives false.
            if (potentialLeader != null)
            {
                _logger.Info($"Starting Expand operation to {_productInfo} from {potentialLeader}");
                StartNewPendingTimer(new MultiroomExpandOperation(MultiroomExpandAction.Pair, potentialLeader, follower));
                return true;
            }
            
            return false;
        }
        
        private bool ExpandRemovalStartedFrom(IProduct currentLeader, IProduct oldFollower)
        {
            if (currentLeader != null)
            {
                // The leader checks only log warnings; the Unpair timer starts regardless.
                if (Leader == null)
                {
                    _logger.Warn($"Asked to remove expand from {currentLeader}, but does not have a current leader. ProductSource = {ProductSourceInfo}");
                }
                if (!currentLeader.Equals(Leader))
                {
                    _logger.Warn($"Asked to remove expand from {currentLeader}, but current leader is {Leader}. ProductSource = {ProductSourceInfo}");
                }
                
                _logger.Info($"Starting Expand removal operation of {_productInfo} from {currentLeader}");
                StartNewPendingTimer(new MultiroomExpandOperation(MultiroomExpandAction.Unpair, currentLeader, oldFollower));
                return true;
            }
            return false;
        }

        private void OnExpandOperationTimedOut(object obj)
        {
            // A callback that arrives after a notification has already cleared the pending state
            // does nothing.
            if (IsExpandPending)
            {
                var hasTimedOut = false;
                if (obj is MultiroomExpandOperation op)
                {
                    // A null result from CheckIsSucceeded counts as not succeeded, so an unknown
                    // outcome is reported as a timeout.
                    if (! (op.CheckIsSucceeded(_logger) ?? false))
                    {
                        hasTimedOut = true;

                        // Only a non-null failure message is published; some operations may have
                        // none.
                        var message = op.GetFailureNotificationMessage();
                        if (message != null)
                        {
                            _messengerHub.Publish(message);
                        }
                    }
                    // The pending state is cleared whether the operation succeeded or not.
                    StopPendingTimer(op);
                }

                if (hasTimedOut)
                {
                    // ExpandOperationTimedOut fires only for failed operations, after the state
                    // has been cleared.
                    ExpandOperationTimedOut?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private BnrRequest<EmptyBody> BuildClearPrimaryExperienceRequest()
        {
            // Null when no zone API is present; ClearExperience and UnexpandMultiroomAsync check
            // for null before executing.
            return _zoneApi?.ActiveSourcesResource.BuildDeletePrimaryExperience();
        }
    }
}
