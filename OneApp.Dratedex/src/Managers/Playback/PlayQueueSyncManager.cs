/*
 * Fetches a play queue page by page from the zone API and reports the growing result through
 * events. SyncAsync holds a lock for the whole sync, seeds a request queue with InitSync and runs
 * requests until none remain. ProcessPageAsync opens a session from the first page and stops if
 * its revision equals the caller's last revision. It restarts from scratch when the queue id,
 * start offset or revision changes between pages. Otherwise it expands the page into nodes,
 * enqueues the next batch and raises PlaybackQueueSyncUpdated with every node collected so far.
 * Failures go out through PlaybackQueueSyncException and make SyncAsync return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone;
using OneApp.Dratedex.Api.Zone.Resources.Playqueue;
using OneApp.Dratedex.Extensions;
using OneApp.Dratedex.Models.Playback;
using OneApp.Core.Events;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Playback;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.Dratedex.Managers.Playback
{
    public class PlayQueueSyncManager : IPlayQueueSyncManager
    {
        /// <summary>
        /// Give the initial request's offset and count: offset -100 and count 200.
        /// </summary>
        public const int TopLevelHistorySize = 100;
        public const int TopLevelChunkSize = 100;

        private readonly ILogger _logger;
        private readonly ZoneApi _zoneApi;
        /// <summary>
        /// Serializes whole SyncAsync calls. The per-sync fields below are only touched while it is
        /// held.
        /// </summary>
        private readonly AsyncLock _mutex = new AsyncLock();

        /// <summary>
        /// Requests still to run. InitSync rebuilds it, and it is cleared when a sync stops early
        /// or restarts.
        /// </summary>
        private Queue<BnrRequest<PlayQueue>> _pendingRequests;
        /// <summary>
        /// Usable child nodes collected from the pages of the current sync, in page order.
        /// </summary>
        private List<BnrPlaybackNode> _flattenItems;
        private PlaybackQueueState _queueState;
        private bool _isSyncSessionInitialized;
        private int _currentSyncStartOffset;
        /// <summary>
        /// Revision the caller last synced fully. If the first page has the same revision, the sync
        /// ends without fetching more.
        /// </summary>
        private int _lastSuccessfulSyncRevision;
        private int _currentSyncRevision;
        private string _currentSyncQueueId;
        private string _currentSyncNowPlayingId;

        public PlayQueueSyncManager(ZoneApi zoneApi, ProductInfo productInfo)
        {
            _zoneApi = zoneApi?.ThrowIfParameterIsNull(nameof(zoneApi));
            _logger = LoggerFactory.CreateLogger($"PlayQueueSyncManager-{productInfo.LogName}");
        }

        public event EventHandler<PlaybackQueueSyncUpdateEventArgs> PlaybackQueueSyncUpdated;
        public event EventHandler<EventArg<Exception>> PlaybackQueueSyncException;
        /// <summary>
        /// When set, SyncAsync returns false at once, without taking the lock or raising events.
        /// </summary>
        internal bool DoNotPerformSync { get; set; }

        public async Task<bool> SyncAsync(int lastRevision, string expectedQueueId = null, CancellationToken cancellationToken = default)
        {
            if (DoNotPerformSync) return false;

            using (await _mutex.LockAsync())
            {
                // Stored under the lock so that the first page of this call is compared with the
                // caller's revision.
                _lastSuccessfulSyncRevision = lastRevision;

                try
                {
                    InitSync();

                    if (cancellationToken.IsCancellationRequested)
                    {
                        _logger.Info("Sync canceled.");
                        return false;
                    }

                    // A restart does not reset pageCount, so the expected-id check below applies
                    // only to the first page of the whole call.
                    var pageCount = 0;

                    while (_pendingRequests?.Any() == true)
                    {
                        // Requests run one at a time. ProcessPageAsync may enqueue the next batch
                        // or reset the queue while this loop runs.
                        var nextPage = await _pendingRequests.Dequeue().ExecuteAsync();

                        // Cancellation is checked after each request returns, so a canceled sync
                        // stops before that page is processed.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            _logger.Info("Sync canceled.");
                            return false;
                        }

                        if (nextPage.IsSuccessful)
                        {
                            var page = nextPage.Body();
                            pageCount++;

                            if (pageCount == 1 && !string.IsNullOrEmpty(expectedQueueId))
                            {
                                // On a different queue id, an empty queue with the page's id,
                                // revision, now playing id and state is reported as finished. The
                                // call then returns false.
                                if (page.Id != expectedQueueId)
                                {
                                    _logger.Warn($"Aborting sync due to queue id mismatch. Expected: {expectedQueueId}. Received {page.Id}.");
                                    var otherQueue = new PlaybackQueue(page.Id, page.Revision, new List<PlaybackNode>(), page.PlayNowId);
                                    PlaybackQueueSyncUpdated?.Invoke(this, new PlaybackQueueSyncUpdateEventArgs(otherQueue, new PlaybackQueueState(page.State), false));
                                    return false;
                                }
                            }

                            await ProcessPageAsync(page, cancellationToken);
                        }
                        else
                        {
                            // A failed page is reported and ends the sync as unsuccessful.
                            PlaybackQueueSyncException?.Invoke(this, new EventArg<Exception>(nextPage.Error.BnrException));
                            return false;
                        }
                    }
                }
                catch (TaskCanceledException)
                {
                    // Cancellation thrown by a request or a node expansion ends the sync with
                    // false and raises no exception event.
                    return false;
                }
                catch (Exception ex)
                {
                    // Any other exception is reported through the exception event instead of
                    // leaving the method.
                    PlaybackQueueSyncException?.Invoke(this, new EventArg<Exception>(ex));
                    return false;
                }
            }

            // Reached when no requests remain. This includes the case where the unchanged-revision
            // shortcut cleared them and the case where no initial request could be built.
            return true;
        }

        private void InitSync()
        {
            // The collections are replaced rather than cleared, so a restart also drops the nodes
            // saved so far.
            _pendingRequests = new Queue<BnrRequest<PlayQueue>>();
            _flattenItems = new List<BnrPlaybackNode>();
            _queueState = new PlaybackQueueState(false, false);

            // Initial request contains a starting point before the current now playing item, and a bunch of items afterwards
            // The starting point is used to verify that the known queue has been changed since the last sync, by the initial sync request
            var initRequest = _zoneApi?.PlayQueueGroup.GetPlayQueueResource().BuildGetRequest(-TopLevelHistorySize, TopLevelChunkSize * 2);
            if (initRequest != null)
                _pendingRequests.Enqueue(initRequest);

            // The next page processed opens a new session.
            _isSyncSessionInitialized = false;
        }

        private async Task ProcessPageAsync(PlayQueue page, CancellationToken cancellationToken)
        {
            _logger.Debug(() => "Processing play queue page for queue with id: " + page.Id);

            if (!_isSyncSessionInitialized)
            {
                InitializeSyncSession(page.StartOffset, page.Revision, page.Id, page.PlayNowId);
                // An unchanged revision clears the pending requests and raises no update.
                // SyncAsync then returns true.
                if (_lastSuccessfulSyncRevision == _currentSyncRevision)
                {
                    _logger.Info($"The play queue has not been changed [current_revision = {_lastSuccessfulSyncRevision}]");
                    _pendingRequests?.Clear();
                    return;
                }
            }

            if (cancellationToken.IsCancellationRequested)
            {
                _logger.Info("Sync canceled.");
                _pendingRequests?.Clear();
                return;
            }

            // On the first page the session was just set from that page, so this only fires for
            // later pages. A restart clears everything and enqueues a new initial request, which
            // the SyncAsync loop picks up.
            if (ShouldRestartSyncProcess(page))
            {
                _pendingRequests?.Clear();
                InitSync();
                return;
            }

            // The page is saved before the notification, so each update includes this page's
            // nodes. isSyncInProgress stays true while a next batch is still queued.
            await SavePageAsync(page);
            QueueNextPageRequests(page);
            NotifyQueueUpdate(_pendingRequests?.Any() ?? false);
        }

        private void InitializeSyncSession(int startOffset, int queueRevision, string queueId, string nowPlayingId)
        {
            _currentSyncStartOffset = startOffset;
            _currentSyncRevision = queueRevision;
            _isSyncSessionInitialized = true;
            _currentSyncQueueId = queueId;
            _currentSyncNowPlayingId = nowPlayingId;
        }

        private bool ShouldRestartSyncProcess(PlayQueue page)
        {
            // A null session id also counts as a change.
            if (_currentSyncQueueId?.Equals(page.Id) != true)
            {
                _logger.Info("Queue change detected based on queue id changed - restarting sync");
                return true;
            }

            if (_currentSyncStartOffset != page.StartOffset)
            {
                _logger.Info("Queue change detected based on start offset changed - restarting sync");
                return true;
            }

            if (_currentSyncRevision != page.Revision)
            {
                _logger.Info("Queue change detected based on queue revision number changed - restarting sync");
                return true;
            }

            return false;
        }

        private async Task SavePageAsync(PlayQueue page)
        {
            if (page?.PlayQueueItems == null)
            {
                _logger.Info("PlayQueue is null or has null items");
                return;
            }

            _logger.Info($"Saving page with {page.Count} items.");
            foreach (var playQueueItem in page.PlayQueueItems)
            {
                if (playQueueItem != null)
                {
                    var node = new BnrPlaybackNode(playQueueItem);

                    // Each item is expanded into child nodes, and only the children are stored.
                    await node.ExpandAsync();

                    if (node.SubItems != null)
                    {
                        var allChildren = node.SubItems.Length;
                        // Children without a non-empty queue item id are dropped. Example: 5
                        // children with one missing id keep 4 and log a warning.
                        var usableChildren = node.SubItems.Where(x => !string.IsNullOrEmpty(x?.PlayQueueItem?.Id)).ToArray();

                        if (allChildren != usableChildren.Length)
                        {
                            _logger.Warn("Not all subnodes where expanded correctly");
                        }

                        _flattenItems?.AddRange(usableChildren);
                    }
                }
            }

            // Each saved page's state replaces the one from the page before.
            _queueState = new PlaybackQueueState(page.State);
        }

        private void QueueNextPageRequests(PlayQueue page)
        {
            // A null request means this page is the last one.
            var nextRequest = page.BuildGetNextBatchRequest();
            if (nextRequest != null)
            {
                _logger.Info("Adding new PlayQueue paging request for queue with id: " + page.Id);
                _pendingRequests?.Enqueue(nextRequest);
            }
        }

        private void NotifyQueueUpdate(bool isSyncInProgress)
        {
            // Nothing is raised while no item list exists. An empty queue is still published.
            if (_flattenItems != null)
            {
                // The list is copied so the published queue does not change when later pages are
                // appended.
                var items = new List<PlaybackNode>(_flattenItems);
                var queue = new PlaybackQueue(_currentSyncQueueId, _currentSyncRevision, items, _currentSyncNowPlayingId) { IsSyncInProgress = isSyncInProgress };
                var args = new PlaybackQueueSyncUpdateEventArgs(queue, _queueState, isSyncInProgress);
                PlaybackQueueSyncUpdated?.Invoke(this, args);
            }
        }
    }
}
