/*
 * Keeps the client's current play queue and queue state, and publishes each change through two
 * behavior subjects. Play-queue-changed notifications and finished clear actions or failed moves
 * call StartSyncAsync. It cancels any running sync, runs one sync at a time under a lock, and asks
 * the sync manager to fetch the queue. The sync manager's update events reach PredictQueueChanges.
 * It compares the new node list with the held one and publishes either a full replacement or a
 * delta of items pruned from the front and appended at the end. Losing connectivity cancels the
 * running sync.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Notification;
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Dratedex.Exceptions;
using OneApp.Dratedex.Extensions;
using OneApp.Dratedex.Models.Playback;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Notification;
using NotificationType = OneApp.Core.Models.Messaging.NotificationType;
using OneApp.Core.Models.Playback;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Networking;
using OneApp.Utilities.Threading;

namespace OneApp.Dratedex.Managers.Playback
{
    public class PlayQueueInfoHandler
    {
        private readonly ITinyMessengerHub _messageHub;
        private readonly IPlayQueueSyncManager _playQueueSyncManager;
        private readonly ILogger _logger;
        /// <summary>
        /// A BehaviorSubject replays the latest queue event to each new subscriber. The constructor
        /// seeds it with an event for the empty initial queue.
        /// </summary>
        private readonly BehaviorSubject<PlaybackQueueChangedEvent> _playbackQueueSubject;
        private readonly BehaviorSubject<PlaybackQueueState> _playbackQueueStateSubject;
        private readonly IScheduler _scheduler;
        /// <summary>
        /// Lets only one StartSyncAsync body call the sync manager at a time. Later callers wait
        /// until the current holder finishes or is canceled.
        /// </summary>
        private readonly AsyncLock _syncLock = new AsyncLock();
        /// <summary>
        /// Token source of the most recently started sync. StartSyncAsync replaces it on each call
        /// and CancelSync cancels it.
        /// </summary>
        private CancellationTokenSource _runningSync;

        private bool PlayQueueSyncSupported { get; } = true;

        /// <summary>
        /// Handlers are attached to the notification client and the sync manager here, so events
        /// can arrive once construction finishes. A null product gives the logger the name
        /// "PlayQueue-".
        /// </summary>
        public PlayQueueInfoHandler(IProductIdentity product, IPlayQueueSyncManager playQueueSyncManager, IRalvinexNotifyClient notificationEvents, ITinyMessengerHub messageHub, IScheduler scheduler)
        {
            _playQueueSyncManager = playQueueSyncManager.ThrowIfParameterIsNull(nameof(playQueueSyncManager));

            _logger = LoggerFactory.CreateLogger($"PlayQueue-{product?.LogName}");
            _messageHub = messageHub.ThrowIfParameterIsNull(nameof(messageHub));

            PlaybackQueue = new PlaybackQueue();
            PlaybackQueueState = new PlaybackQueueState();
            _playbackQueueSubject = new BehaviorSubject<PlaybackQueueChangedEvent>(new PlaybackQueueChangedEvent(PlaybackQueue));
            _playbackQueueStateSubject = new BehaviorSubject<PlaybackQueueState>(new PlaybackQueueState());

            notificationEvents.PlayQueueChangedNotification += HandlePlayQueueChangedNotification;
            notificationEvents.ConnectivityChanged += HandleConnectivityChanged;
            _playQueueSyncManager.PlaybackQueueSyncUpdated += HandlePlaybackQueueSyncUpdated;
            _playQueueSyncManager.PlaybackQueueSyncException += HandlePlaybackQueueSyncException;
            _scheduler = scheduler;
        }

        public PlaybackQueue PlaybackQueue { get; private set; }
        public PlaybackQueueState PlaybackQueueState { get; private set; }
        public BehaviorSubject<PlaybackQueueChangedEvent> PlaybackQueueObservable => _playbackQueueSubject;
        /// <summary>
        /// Revision of the last finished sync, passed to the sync manager so it can stop when the
        /// server revision is unchanged. The -1 set by MarkFullSyncRequired makes that comparison
        /// fail for any other revision.
        /// </summary>
        private int LastFullSyncRevision { get; set; }
        /// <summary>
        /// Queue id the handler currently expects. Updates for another non-empty id are dropped,
        /// and clear and move recovery resync this id.
        /// </summary>
        private string ExpectedPlayQueueId { get; set; }

        public BehaviorSubject<PlaybackQueueState> PlaybackQueueStateObservable => _playbackQueueStateSubject;

        public void HandleActionClearPlayQueue(IConnectableObservable<string> clearObservable)
        {
            // Each value the clear observable emits starts a resync of the expected queue. Errors
            // are only logged.
            clearObservable.ObserveOn(_scheduler).Subscribe(unit =>
            {
                _logger.Debug(() => "Clear action finished successfully");
                BackgroundTask.RunNonBlocking(StartSyncAsync(ExpectedPlayQueueId));
            }, exc => { _logger.Error(exc, "Clear action failed"); }
            );
        }

        public void HandleActionToggleShuffle(IObservable<Unit> completableAction)
        {
            // The toggled state is published before the action runs. If the action fails the error
            // is only logged and the toggled state stays published.
            SetPlaybackQueueState(PlaybackQueueState.ToToggledShuffle());
            completableAction.ObserveOn(_scheduler).Subscribe(
                u => { },
                ex => _logger.Error(ex, "Failed to trigger shuffle mode")
            );
        }

        public void HandleActionToggleRepeat(IObservable<Unit> completableAction)
        {
            // Same order as shuffle: the state is published first and action errors are only
            // logged.
            SetPlaybackQueueState(PlaybackQueueState.ToToggledRepeatAll());
            completableAction.ObserveOn(_scheduler).Subscribe(
                u => { },
                ex => _logger.Error(ex, "Failed to trigger repeat mode")
            );
        }

        public void HandleActionDelete(IObservable<Unit> deleteObservable)
        {
            // A failed delete shows a banner with a medium cooldown. Unlike a failed move, it does
            // not start a resync.
            Observe(deleteObservable).Subscribe(_ => { _logger.Debug(() => "Deleting successful"); },
                ex =>
                {
                    _logger.Error($"Deleting failed: {ex.Message}");
                    SetUiMessage(FeatureResources.BnrDeleteTrackFailed, CooldownDuration.Medium);
                }
            );
        }

        public void HandleActionMove(IObservable<Unit> observable)
        {
            Observe(observable).Subscribe(_ => { _logger.Debug(() => "Move successful"); },
                ex =>
                {
                    _logger.Error(ex, "Move failed");
                    // A failed move starts a resync of the expected queue, so the published order
                    // is fetched again through the sync manager.
                    BackgroundTask.RunNonBlocking(StartSyncAsync(ExpectedPlayQueueId));
                }
            );
        }

        internal async Task StartSyncAsync(string expectedPlayqueueId)
        {
            // A null id, such as the one passed for a null notification, starts nothing and leaves
            // any running sync alone.
            if (expectedPlayqueueId == null)
                return;

            // Cancelling before waiting on the lock lets the sync that holds it stop early and
            // release it.
            CancelSync();

            ExpectedPlayQueueId = expectedPlayqueueId;
            // The new token source is created before the lock wait, so a later call can cancel
            // this one while it is still waiting.
            _runningSync = new CancellationTokenSource();
            var cancellationToken = _runningSync.Token;

            using (await _syncLock.LockAsync())
            {
                try
                {
                    // A newer StartSyncAsync may have canceled this call while it waited on the
                    // lock. If so, it returns without syncing.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    _logger.Info("Sync started...");

                    // Each attempt reads LastFullSyncRevision and ExpectedPlayQueueId when it
                    // runs. The b => b predicate receives the bool that SyncAsync returns, and
                    // errors go to the logging callback.
                    await Retry.DoAsync(() => _playQueueSyncManager.SyncAsync(LastFullSyncRevision, ExpectedPlayQueueId, cancellationToken), b => b, TimeSpan.FromMilliseconds(200), 2, ex =>
                        {
                            _logger.Error(ex, "Error occurred while trying to sync the play queue.");
                        },
                        cancellationToken);
                }
                catch (TaskCanceledException)
                {
                    // Only TaskCanceledException is caught here; other exceptions leave
                    // StartSyncAsync.
                    _logger.Debug(() => "Sync canceled");
                    return;
                }
            }
        }

        private void OnConnectivityChanged(bool isConnected)
        {
            // Only a disconnect acts here; reconnecting does not start a sync by itself.
            if (!isConnected)
            {
                _logger.Info("Canceling sync due to connectivity changed to NotConnected");
                CancelSync();
            }
        }

        private void HandleNotification(PlayQueueChangedNotification notification)
        {
            if (!PlayQueueSyncSupported) return;
            _logger.Info($"Received PlayQueueChangedNotification with playQueueId: {notification?.Data?.PlayQueueId ?? "null"} and revision {notification?.Data?.Revision}");
            // A real notification forces a full fetch by resetting the revision. A null one passes
            // null to StartSyncAsync, which returns at once.
            if (notification != null)
                MarkFullSyncRequired();

            BackgroundTask.RunNonBlocking(StartSyncAsync(notification?.Data?.PlayQueueId));
        }

        private void HandleConnectivityChanged(object sender, NotificationConnectionEventArgs e)
        {
            OnConnectivityChanged(e.IsConnected);
        }

        private void HandlePlayQueueChangedNotification(object sender, NotificationEventArgs<PlayQueueChangedNotification> e)
        {
            HandleNotification(e.Notification);
        }

        private void CancelSync()
        {
            _runningSync?.Cancel();
        }

        private void MarkFullSyncRequired()
        {
            // -1 only matches a page revision of -1, so for any other revision the sync manager's
            // unchanged-revision shortcut does not fire.
            LastFullSyncRevision = -1;
        }

        private IObservable<T> Observe<T>(IObservable<T> observable)
        {
            // Delivers values and errors on the injected scheduler.
            return observable.ObserveOn(_scheduler);
        }
        private void HandlePlaybackQueueSyncUpdated(object sender, PlaybackQueueSyncUpdateEventArgs e)
        {
            var queueId = e.PlaybackQueue?.Id;
            
            // An update for a different queue is dropped only when both ids are non-empty. If
            // either id is missing, the update is applied.
            if (!string.IsNullOrEmpty(queueId) && !string.IsNullOrEmpty(ExpectedPlayQueueId) && queueId != ExpectedPlayQueueId)
            {
                _logger.Warn($"Play queue id mismatch. Expected {ExpectedPlayQueueId}. Received {queueId}.");
                return;
            }

            // Only a finished sync, with no pages left, records its revision, so a sync cut short
            // is fetched again the next time.
            if (!e.IsSyncInProgress && e.PlaybackQueue != null)
            {
                LastFullSyncRevision = e.PlaybackQueue.Revision;
            }

            _logger.Debug(() => $"Received queue update {e.PlaybackQueue}");
            PredictQueueChanges(e.PlaybackQueue, e.QueueState, e.IsSyncInProgress);
        }

        private void HandlePlaybackQueueSyncException(object sender, EventArg<Exception> e)
        {
            // A null exception is replaced so the logger always receives an instance.
            var exc = e.Data ?? new Exception();
            _logger.Error(exc, "Playback queue sync error");
        }

        /// <summary>
        /// Works on flattened node lists. The first loop finds where the first new node sits in the
        /// held list, and every held node before it counts as pruned. The second loop walks both
        /// lists together while nodes are equal. Example: held [A,B,C,D] and new [C,D,E]. The first
        /// loop stops at index 2 (2 pruned). The second matches C and D and ends with index 4 and
        /// actualIndex 2. A delta with 2 pruned and 1 added is published.
        /// </summary>
        private void PredictQueueChanges(PlaybackQueue actualQueue, PlaybackQueueState queueState, bool isSyncInProgress)
        {
            if (actualQueue == null || queueState == null)
                return;

            // With a different queue id no delta can be computed, so the new queue and its state
            // replace the held ones.
            if (PlaybackQueue.Id != actualQueue.Id)
            {
                _logger.Info($"Switching queue {PlaybackQueue.Id}->{actualQueue.Id}.");
                SetPlaybackQueue(actualQueue);
                SetPlaybackQueueState(queueState);
                return;
            }

            var currentNodes = PlaybackQueue.FlattenPlaybackNodes;
            var actualNodes = actualQueue.FlattenPlaybackNodes;

            var index = 0;
            var actualIndex = 0;
            // If the first new node is never found, index ends at the held count. All held nodes
            // then count as pruned and all new nodes as added.
            for (; index < currentNodes.Count && actualIndex < actualNodes.Count; index++)
            {
                if (currentNodes[index].Equals(actualNodes[actualIndex]))
                {
                    break;
                }
            }

            var numberPruned = index;

            // Advances both indexes while nodes match. It stops at the first mismatch or when
            // either list runs out.
            for (; index < currentNodes.Count && actualIndex < actualNodes.Count; index++, actualIndex++)
            {
                if (currentNodes[index].Equals(actualNodes[actualIndex])) continue;
                break;
            }

            // A full update is published in two cases: a finished sync did not reach the end of
            // the held list, or both lists still have nodes after a mismatch. While a sync is in
            // progress the new list may hold only the pages fetched so far, so running out of new
            // nodes is allowed.
            if ((!isSyncInProgress && index != currentNodes.Count) || (index < currentNodes.Count && actualIndex < actualNodes.Count))
            {
                _logger.Info($"Updating queue ({PlaybackQueue.Id}) fully.");
                SetPlaybackQueue(actualQueue);
                SetPlaybackQueueState(queueState);
            }
            else
            {
                // New nodes after the matched run count as added. With no match, actualIndex is 0
                // and every new node counts.
                var numberAdded = actualNodes.Count - actualIndex;

                if (numberPruned > 0 || numberAdded > 0)
                {
                    _logger.Info($"Updating queue ({PlaybackQueue.Id}) with {numberPruned} pruned and {numberAdded} newly added items.");
                    SetPlaybackQueue(actualQueue, true, numberPruned, numberAdded);
                }
                else
                    _logger.Info($"Nothing to update for ({PlaybackQueue.Id}).");

                // In the delta path the state is republished only when it differs, so subscribers
                // get no event for an unchanged state.
                if (!PlaybackQueueState.Equals(queueState))
                {
                    SetPlaybackQueueState(queueState);
                }
            }
        }

        private void SetPlaybackQueue(PlaybackQueue queue, bool isDelta = false, int pruned = 0, int added = 0)
        {
            PlaybackQueue = queue;
            // The stored queue is set before the event is emitted, so subscribers reading
            // PlaybackQueue see the new value.
            _playbackQueueSubject.OnNext(new PlaybackQueueChangedEvent(queue, isDelta, pruned, added));
        }

        private void SetPlaybackQueueState(PlaybackQueueState state)
        {
            PlaybackQueueState = state;
            _playbackQueueStateSubject.OnNext(state);
        }

        private void SetUiMessage(string message, CooldownDuration cooldownDuration)
        {
            // Sends the text through the message hub as a normal notification with the given
            // cooldown.
            _messageHub.Publish(new NotificationMessage(message, NotificationType.Normal, cooldownDuration));
        }
    }
}
