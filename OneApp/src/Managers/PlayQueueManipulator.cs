/*
 * Turns play-now, play-next, play-last, play-from-selection, delete and move requests into changes
 * on the selected product's play queue, and reports through a Task<bool> whether each request was
 * accepted. Most entry points first call CheckPreconditions, which shows a warning and returns
 * false when no product is selected, the product is unreachable, or it lacks the needed
 * capability. Batch inserts are then cut to 300 items by the limit helpers. Accepted work goes
 * either to the content executor or the product's PlayQueue for products whose type capabilities
 * report SupportsMozart, or to the content insertion manager or play-queue control otherwise.
 * Before a local track is queued, the media server is started in the background if it is not
 * already listening.
 */
using OneApp.Dratedex.Managers.Playqueue;
using OneApp.Dratedex.Models;
using OneApp.Core.Enums.Media;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.Product.Media;
using OneApp.Core.Models.Product.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Interfaces;
using OneApp.Strings;
using OneApp.Utilities;
using OneApp.Utilities.Threading;
using OneApp.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.Managers
{
    /// <summary>
    /// Implementations for playback manipulation.
    /// </summary>
    public class PlayQueueManipulator : IPlayQueueManipulator
    {
        /// <summary>
        /// Used only to log a failed background start of the media server.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PlayQueueManipulator));
        /// <summary>
        /// Upper bound on items per insert; for example, 450 tracks produce one warning and only
        /// the first 300 are passed on.
        /// </summary>
        private const int MaxItemsInsertToPlayQueue = 300;
        /// <summary>
        /// Held as Lazy values so that no collaborator is resolved until one of the properties
        /// below first reads .Value.
        /// </summary>
        private readonly Lazy<INewMusicManager> _musicManager;
        private readonly Lazy<IMediaServer> _mediaServer;
        private readonly Lazy<IProductManager> _productManager;
        private readonly Lazy<INotificationManager> _notificationManager;

        /// <summary>
        /// Only stores the Lazy wrappers and reads no .Value, so building this class does not build
        /// its collaborators.
        /// </summary>
        public PlayQueueManipulator(Lazy<INewMusicManager> musicManager, Lazy<IMediaServer> mediaServer, Lazy<IProductManager> productManager, Lazy<INotificationManager> notificationManager)
        {
            _musicManager = musicManager;
            _mediaServer = mediaServer;
            _productManager = productManager;
            _notificationManager = notificationManager;
        }

        private IMediaServer MediaServer => _mediaServer.Value;

        private IProductManager ProductManager => _productManager.Value;

        private INotificationManager NotificationManager => _notificationManager.Value;

        /// <summary>
        /// Selects which capability flag CheckPreconditions tests; the methods here pass only
        /// Music.
        /// </summary>
        private enum ServiceType
        {
            TuneIn,
            Music
        }

        /// <summary>
        /// This is null when the selected product is not an DratedexProduct, and the inserts below then
        /// become no-ops while the call still returns true.
        /// </summary>
        private IContentInsertionManager InsertionManager => (ProductManager.SelectedProduct as DratedexProduct)?.ContentInsertion;

        /// <summary>
        /// Also null when the selected product is not a DratedexProduct, in which case Delete and
        /// Move calls are skipped.
        /// </summary>
        private IPlayQueueControl PlayQueueControl => (ProductManager.SelectedProduct as DratedexProduct)?.PlayQueueControl;

        /// <summary>
        /// Reading this resolves the music manager, on the first access only.
        /// </summary>
        private IContentPlaybackExecutor ContentExecutor => _musicManager.Value.ContentExecutor;

        #region IPlayQueueManipulator

        /// <summary>
        /// Radio, podcast and topic requests are not handled here; each of these stubs returns what
        /// DebugTask.ShouldNotBeCalledAsync&lt;bool&gt; produces.
        /// </summary>
        public Task<bool> PlayRadioStationNowAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<bool>();
        }

        public Task<bool> PlayRadioStationLastAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<bool>();
        }

        public Task<bool> PlayPodcastNowAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<bool>();
        }

        public Task<bool> PlayPodcastNextAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<bool>();
        }

        public Task<bool> PlayPodcastLastAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<bool>();
        }

        /// <summary>
        /// The Mozart test runs before CheckPreconditions, so a Mozart product gets false with no
        /// warning. When no product is selected, IsMozartProduct is false and the precondition
        /// warning is shown instead.
        /// </summary>
        public Task<bool> PlayTrackNowAsync(ITrack track)
        {
            if (IsMozartProduct())
            {
                return Task.FromResult(false);
            }

            if (!CheckPreconditions(ServiceType.Music))
            {
                return Task.FromResult(false);
            }

            // The insert runs on the thread pool, and true is returned even when InsertionManager
            // is null and nothing is queued.
            return Task.Run(() =>
            {
                PrepareForLocalTrack(track?.ContentSource);
                InsertionManager?.InsertAndPlayInstantly(track);
                return true;
            });
        }

        /// <summary>
        /// SelectedProduct is dereferenced without a null test because CheckPreconditions has
        /// already returned false for a missing product. Mozart products bypass the Readable test
        /// and go straight to the content executor.
        /// </summary>
        public async Task<bool> PlayTrackNowAsync(AppTrack trackViewModel)
        {
            if (!CheckPreconditions(ServiceType.Music))
            {
                return false;
            }

            if (ProductManager.SelectedProduct.ProductType.Capabilities.TypeCapabilities.SupportsMozart)
            {
                await ContentExecutor.PlayTrackNowAsync(trackViewModel);
                return true;
            }

            if (!trackViewModel.Readable)
            {
                // This track is read-only, and cannot be played due to content restriction.
                NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.NotAvailableTrack, NotificationType.Warning));
                return false;
            }

            // The cast picks the ITrack overload, which repeats the Mozart and precondition
            // checks, so the product state is read a second time.
            return await PlayTrackNowAsync((ITrack)trackViewModel);
        }

        public Task<bool> PlayTopicNowAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<bool>();
        }

        /// <summary>
        /// The Mozart route is taken only when the track has a non-empty Id. A Mozart product with
        /// an empty Id falls through to the insertion-manager path.
        /// </summary>
        public Task<bool> PlayTrackNextAsync(AppTrack trackViewModel)
        {
            if (!CheckPreconditions(ServiceType.Music))
            {
                return Task.FromResult(false);
            }

            // With an async lambda, Task.Run unwraps the inner Task<bool>, so callers await the
            // executor call itself.
            return Task.Run(async () =>
            {
                if (!string.IsNullOrEmpty(trackViewModel.Id) && IsMozartProduct())
                {
                    await ContentExecutor.PlayTrackNextAsync(trackViewModel);
                    return true;
                }

                PrepareForLocalTrack(trackViewModel.ContentSource);
                InsertionManager?.InsertAsPlayNext(trackViewModel);
                return true;
            });
        }

        /// <summary>
        /// Same routing as PlayTrackNextAsync(AppTrack), except that the track goes to the end of
        /// the queue instead of after the current item.
        /// </summary>
        public Task<bool> PlayTrackLastAsync(AppTrack trackViewModel)
        {
            if (!CheckPreconditions(ServiceType.Music))
            {
                return Task.FromResult(false);
            }

            return Task.Run(async () =>
            {
                if (!string.IsNullOrEmpty(trackViewModel.Id) && IsMozartProduct())
                {
                    await ContentExecutor.PlayTrackLastAsync(trackViewModel);
                    return true;
                }

                PrepareForLocalTrack(trackViewModel?.ContentSource);

                InsertionManager?.InsertAtBackendOfPlayqueue(trackViewModel);

                return true;
            });
        }

        /// <summary>
        /// Order of checks: reject Mozart products silently, then check preconditions, then cap the
        /// count, then reject an empty result without queuing.
        /// </summary>
        public Task<bool> PlayTracksNowAsync(ICollection<ITrack> tracks)
        {
            if (IsMozartProduct())
            {
                return Task.FromResult(false);
            }

            if (!CheckPreconditions(ServiceType.Music))
            {
                return Task.FromResult(false);
            }

            // For example, 350 tracks show the limit warning once and continue with the first 300
            // only.
            tracks = CheckTracksLimit(tracks);
            if (!tracks.Any())
            {
                return Task.FromResult(false);
            }

            return Task.Run(() =>
            {
                PrepareForLocalTracks(tracks);
                var firstTrack = tracks.First();

                // Container metadata comes from the first kept track with type Other. The trailing
                // true sits where the List<ITrack> overload passes its clearPlayQueue flag.
                InsertionManager?.InsertAndPlayInstantly(tracks.ToList(), ContainerMetadata.From(firstTrack, ContainerMetadata.ContainerTypeEnum.Other), true);
                return true;
            });
        }

        public Task<bool> PlayTracksNextAsync(ICollection<ITrack> tracks, string id = null)
        {
            if (IsMozartProduct())
            {
                return Task.FromResult(false);
            }

            // A missing or unreachable product gets its warning here, after the silent Mozart
            // rejection above.
            if (!CheckPreconditions(ServiceType.Music))
            {
                return Task.FromResult(false);
            }

            tracks = CheckTracksLimit(tracks);
            if (!tracks.Any())
            {
                return Task.FromResult(false);
            }

            return Task.Run(() =>
            {
                if (!string.IsNullOrEmpty(id) && IsMozartProduct())
                {
                    ProductManager.SelectedProduct.PlayQueue.InsertAndPlayAsync(id, ContainerMetadata.ContainerTypeEnum.Other, MusicProviderTypesEnum.Deezer);
                    return true;
                }

                PrepareForLocalTracks(tracks);
                var firstTrack = tracks.First();

                // Inserts the whole batch after the current item, described by metadata built from
                // the first track.
                InsertionManager?.InsertAsPlayNext(tracks.ToList(), ContainerMetadata.From(firstTrack, ContainerMetadata.ContainerTypeEnum.Other));
                return true;
            });
        }

        /// <summary>
        /// Same sequence as the other batch methods; the capped batch is appended to the end of the
        /// queue.
        /// </summary>
        public Task<bool> PlayTracksLastAsync(ICollection<ITrack> tracks)
        {
            if (IsMozartProduct())
            {
                return Task.FromResult(false);
            }

            if (!CheckPreconditions(ServiceType.Music))
            {
                return Task.FromResult(false);
            }

            tracks = CheckTracksLimit(tracks);
            if (!tracks.Any())
            {
                return Task.FromResult(false);
            }

            return Task.Run(() =>
            {
                PrepareForLocalTracks(tracks);
                var firstTrack = tracks.First();

                InsertionManager?.InsertAtBackendOfPlayqueue(tracks.ToList(), ContainerMetadata.From(firstTrack, ContainerMetadata.ContainerTypeEnum.Other));
                return true;
            });
        }

        /// <summary>
        /// The tracks are taken from trackIndex onward before the cap is applied. For example, 10
        /// tracks with index 3 queue tracks 3 to 9 and start with track 3. An index past the end
        /// leaves nothing, which returns false.
        /// </summary>
        public Task<bool> PlayTracksFromSelectionAsync(ICollection<ITrack> tracks, int trackIndex)
        {
            if (IsMozartProduct())
            {
                return Task.FromResult(false);
            }

            if (!CheckPreconditions(ServiceType.Music))
            {
                return Task.FromResult(false);
            }

            List<ITrack> filteredTracks = tracks.Skip(trackIndex).ToList();
            // This helper never returns null, so the ?. test below amounts to a count test.
            var selectedTracks = CheckTrackViewModelsLimit(filteredTracks);

            // select the tracks from the selection
            if (selectedTracks?.Any() == true)
            {
                return Task.Run(() =>
                {
                    if (IsMozartProduct())
                    {
                        ProductManager.SelectedProduct.PlayQueue.InsertAndPlayAsync(selectedTracks.FirstOrDefault().Id, ContainerMetadata.ContainerTypeEnum.Other, MusicProviderTypesEnum.Deezer);
                        return true;
                    }

                    // The local-source check runs over the full collection, so a local track
                    // before trackIndex also starts the media server.
                    PrepareForLocalTracks(tracks);
                    var firsTrack = selectedTracks.FirstOrDefault();

                    InsertionManager?.InsertAndPlayInstantly(selectedTracks.ToList(), ContainerMetadata.From(firsTrack, ContainerMetadata.ContainerTypeEnum.Other), true);
                    return true;
                });
            }

            return Task.FromResult(false);
        }

        /// <summary>
        /// Mozart products are refused before the precondition check, so a caller on such a product
        /// gets false without any notification.
        /// </summary>
        public Task<bool> PlayTrackNextAsync(ITrack track)
        {
            if (IsMozartProduct())
            {
                return Task.FromResult(false);
            }

            if (!CheckPreconditions(ServiceType.Music))
            {
                return Task.FromResult(false);
            }

            return Task.Run(async () =>
            {
                if (!string.IsNullOrEmpty(track.Id) && IsMozartProduct())
                {
                    if (track is AppTrack appTrack)
                    {
                        await ContentExecutor.PlayTrackNextAsync(appTrack);
                        return true;
                    }
                }

                // A non-Mozart product reaches the insertion manager here, which places the single
                // track after the current item.
                PrepareForLocalTrack(track?.ContentSource);

                InsertionManager?.InsertAsPlayNext(track);
                return true;
            });
        }

        /// <summary>
        /// Single-track version of play-last, which appends the track to the end of the queue.
        /// </summary>
        public Task<bool> PlayTrackLastAsync(ITrack track)
        {
            if (IsMozartProduct())
            {
                return Task.FromResult(false);
            }

            if (!CheckPreconditions(ServiceType.Music))
            {
                return Task.FromResult(false);
            }

            return Task.Run(() =>
            {
                if (!string.IsNullOrEmpty(track.Id) && IsMozartProduct())
                {
                    // The task returned by InsertToQueueAsync is not awaited, so true only reports
                    // that the request was issued.
                    ProductManager.SelectedProduct.PlayQueue.InsertToQueueAsync(track.Id, null, MusicProviderTypesEnum.Deezer);
                    return true;
                }

                PrepareForLocalTrack(track?.ContentSource);

                InsertionManager?.InsertAtBackendOfPlayqueue(track);
                return true;
            });
        }

        /// <summary>
        /// Null entries are dropped, and the rest are upcast to ITrack for the overload below.
        /// </summary>
        public Task<bool> PlayTracksNowAsync(List<AppTrack> trackViewModels, ContainerMetadata.ContainerTypeEnum? containerType, bool clearPlayQueue = true, string id = null)
        {
            return PlayTracksNowAsync(trackViewModels.Where(x => x != null).ToList<ITrack>(), containerType, clearPlayQueue, id);
        }

        /// <summary>
        /// Unlike the ICollection overloads, this one does not refuse Mozart products. With a
        /// non-empty id they are routed to the product's PlayQueue instead.
        /// </summary>
        public Task<bool> PlayTracksNowAsync(List<ITrack> tracks, ContainerMetadata.ContainerTypeEnum? containerType, bool clearPlayQueue = true, string id = null)
        {
            if (!CheckPreconditions(ServiceType.Music))
            {
                return Task.FromResult(false);
            }

            // The result is a new list of at most 300 items and is never null, so a null tracks
            // argument returns false below.
            var filteredTracks = CheckTrackViewModelsLimit(tracks);

            if (filteredTracks?.Count > 0)
            {
                return Task.Run(() =>
                {
                    if (!string.IsNullOrEmpty(id) && IsMozartProduct())
                    {
                        ProductManager.SelectedProduct.PlayQueue.InsertAndPlayAsync(id, ContainerMetadata.ContainerTypeEnum.Other, MusicProviderTypesEnum.Deezer);
                        return true;
                    }

                    if (filteredTracks.Any())
                    {
                        PrepareForLocalTracks(filteredTracks);
                        // tracks.FirstOrDefault() is the same element as the first of
                        // filteredTracks, because the limit keeps a prefix of the list.
                        var firstTrack = tracks.FirstOrDefault();

                        InsertionManager?.InsertAndPlayInstantly(filteredTracks, ContainerMetadata.From(firstTrack, containerType), clearPlayQueue);
                    }

                    return true;
                });
            }

            return Task.FromResult(false);
        }

        /// <summary>
        /// A non-empty id on a Mozart product queues by id through the product's PlayQueue and
        /// ignores the supplied tracks.
        /// </summary>
        public Task<bool> PlayTracksNextAsync(List<AppTrack> trackViewModels, ContainerMetadata.ContainerTypeEnum? containerType, string id = null)
        {
            if (!CheckPreconditions(ServiceType.Music))
            {
                return Task.FromResult(false);
            }

            // Reassigning the parameter replaces only the local reference; the caller's list is
            // left unchanged because the helper returns a new list.
            trackViewModels = CheckTrackViewModelsLimit(trackViewModels);
            if (trackViewModels?.Count > 0)
            {
                return Task.Run(() =>
                {
                    if (!string.IsNullOrEmpty(id) && IsMozartProduct())
                    {
                        ProductManager.SelectedProduct.PlayQueue.InsertToQueueAsync(id, ContainerMetadata.ContainerTypeEnum.Other, MusicProviderTypesEnum.Deezer);
                        return true;
                    }

                    // Upcasts and drops nulls; if every entry was null, nothing is inserted but
                    // true is still returned.
                    var tracks = trackViewModels.Select(tvm => (ITrack)tvm).Where(x => x != null).ToList();
                    if (tracks.Any())
                    {
                        PrepareForLocalTracks(tracks);
                        var firstTrack = tracks.First();

                        InsertionManager?.InsertAsPlayNext(tracks, ContainerMetadata.From(firstTrack, containerType));
                    }

                    return true;
                });
            }

            return Task.FromResult(false);
        }

        /// <summary>
        /// Mirrors PlayTracksNextAsync(List&lt;AppTrack&gt;) but appends the batch to the end of
        /// the queue.
        /// </summary>
        public Task<bool> PlayTracksLastAsync(List<AppTrack> trackViewModels, ContainerMetadata.ContainerTypeEnum? containerType, string id = null)
        {
            if (!CheckPreconditions(ServiceType.Music))
            {
                return Task.FromResult(false);
            }

            trackViewModels = CheckTrackViewModelsLimit(trackViewModels);
            if (trackViewModels?.Count > 0)
            {
                return Task.Run(() =>
                {
                    if (!string.IsNullOrEmpty(id) && IsMozartProduct())
                    {
                        ProductManager.SelectedProduct.PlayQueue.InsertToQueueAsync(id, ContainerMetadata.ContainerTypeEnum.Other, MusicProviderTypesEnum.Deezer);
                        return true;
                    }

                    var tracks = trackViewModels.Select(tvm => (ITrack)tvm).Where(x => x != null).ToList();
                    if (tracks.Any())
                    {
                        PrepareForLocalTracks(tracks);
                        var firstTrack = tracks.First();

                        InsertionManager?.InsertAtBackendOfPlayqueue(tracks, ContainerMetadata.From(firstTrack, containerType));
                    }

                    return true;
                });
            }

            return Task.FromResult(false);
        }

        /// <summary>
        /// Mozart products remove the node through the product's PlayQueue, whose task is not
        /// awaited. Other products use PlayQueueControl, which is skipped when it is null.
        /// </summary>
        public Task<bool> DeleteTrackAsync(PlaybackNode node)
        {
            if (!CheckPreconditions(ServiceType.Music))
            {
                return Task.FromResult(false);
            }

            return Task.Run(() =>
            {
                if (IsMozartProduct())
                {
                    ProductManager.SelectedProduct.PlayQueue.RemoveTrackAsync(node);
                    return true;
                }

                PlayQueueControl?.Delete(node);
                return true;
            });
        }

        /// <summary>
        /// This method runs no CheckPreconditions. It works on the flattened queue nodes and
        /// returns false when there is no play-queue control or the queue is empty. It also returns
        /// false when toPosition is past the end or the id is unknown, and true with no change when
        /// the node is already at toPosition.
        /// </summary>
        public Task<bool> MoveTrackAsync(string playQueueItemId, int toPosition, bool isForwardMove)
        {
            var playbackNodes = PlayQueueControl?.PlaybackQueue?.FlattenPlaybackNodes?.ToList();
            if (playbackNodes == null || playbackNodes.Count == 0)
                return Task.FromResult(false);
            if (toPosition >= playbackNodes.Count)
                return Task.FromResult(false);

            PlaybackNode movedTrack = playbackNodes.FirstOrDefault(x => x.PlayQueueItemId == playQueueItemId);
            if (movedTrack == null)
                return Task.FromResult(false);
            if (toPosition == playbackNodes.IndexOf(movedTrack))
                return Task.FromResult(true);

            // At this point the queue holds at least two nodes, because a single node always sits
            // at position 0 and returned above, so Count - 2 is a valid index. Reaching the last
            // slot takes two moves: the node is moved next to the last one, then the last one is
            // moved ahead of it. For example, A B C D with B moved to 3 gives A C B D and then A C
            // D B.
            if (toPosition == playbackNodes.Count - 1)
            {
                var nextToLastPosition = playbackNodes[playbackNodes.Count - 2];
                var lastPositionTrack = playbackNodes.Last();

                return Task.Run(() =>
                {
                    // When the moved node is already next to last, the first move is skipped and
                    // only the second one is needed.
                    if (nextToLastPosition.PlayQueueItemId != playQueueItemId)
                    {
                        PlayQueueControl?.Move(movedTrack, lastPositionTrack.PlayQueueItemId);
                    }
                    PlayQueueControl?.Move(lastPositionTrack, movedTrack.PlayQueueItemId);

                    return true;
                });
            }

            // On a forward move, taking the node out shifts the later nodes down by one, so the
            // node it must precede sits at toPosition + 1. For example, in A B C D E, moving B
            // forward to 3 targets E and gives A C D B E. Moving D back to 1 targets B and gives A
            // D B C E.
            int realPlayqueuePosition = isForwardMove ? (toPosition + 1) : toPosition;
            var moveBeforeId = playbackNodes[realPlayqueuePosition].PlayQueueItemId;

            if (movedTrack == null)
                return Task.FromResult(false);

            return Task.Run(() =>
            {
                PlayQueueControl?.Move(movedTrack, moveBeforeId);
                return true;
            });
        }

        #endregion IPlayQueueManipulator

        /// <summary>
        /// Checks whether a product is selected, reachable and supports the given service.
        /// </summary>
        /// <returns><c>true</c> if the track changes are allowed; otherwise, <c>false</c>.</returns>
        private bool CheckPreconditions(ServiceType service)
        {
            var product = ProductManager.SelectedProduct;
            if (product == null)
            {
                NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.NoProductsSelected, NotificationType.Warning));
                return false;
            }

            if (!product.IsReachable)
            {
                NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.ProductNotReachable, NotificationType.Warning));
                return false;
            }

            ProductFeatureCapabilities capabilities = product.FeatureCapabilities;

            if (service == ServiceType.Music && capabilities?.SupportsDeezer == false)
            {
                NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.NoSupportContent, NotificationType.Warning));
                return false;
            }

            if (service == ServiceType.TuneIn && capabilities?.SupportsTuneIn == false)
            {
                NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.RalvinexRadioPleaseMigratePrompt.ReplaceBreakKeywordsWithNewLines(), NotificationType.Warning));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false when no product is selected, so callers fall through to the precondition
        /// check.
        /// </summary>
        private bool IsMozartProduct() => ProductManager.SelectedProduct?.ProductType.Capabilities.TypeCapabilities.SupportsMozart ?? false;

        /// <summary>
        /// Returns null for null input; otherwise a new list of at most 300 items, with one warning
        /// when items were dropped.
        /// </summary>
        private IList<T> CheckTracksLimit<T>(ICollection<T> collection)
        {
            if (collection == null)
                return null;

            if (collection.Count > MaxItemsInsertToPlayQueue)
                ShowPlayQueueInsertionLimit();

            return collection.Take(MaxItemsInsertToPlayQueue).ToList();
        }

        /// <summary>
        /// Never returns null: a null list becomes an empty list, which lets callers test Count
        /// directly.
        /// </summary>
        private List<T> CheckTrackViewModelsLimit<T>(List<T> list)
        {
            if (list?.Count > MaxItemsInsertToPlayQueue)
                ShowPlayQueueInsertionLimit();

            return list?.Take(MaxItemsInsertToPlayQueue).ToList() ?? new List<T>();
        }

        /// <summary>
        /// The message is formatted with the 300 limit and uses a medium cooldown in the
        /// notification manager.
        /// </summary>
        private void ShowPlayQueueInsertionLimit()
        {
            NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.NotificationPlayQueueLimit.SafeFormat(MaxItemsInsertToPlayQueue), NotificationType.Warning, CooldownDuration.Medium));
        }

        /// <summary>
        /// Starts the media server only for a local source when it is not already listening; a null
        /// source does nothing.
        /// </summary>
        private void PrepareForLocalTrack(ContentSource? source)
        {
            if (source == ContentSource.Local && !MediaServer.IsListening)
            {
                // The start is not waited for, and a failure is only logged, so the insert goes
                // ahead either way.
                BackgroundTask.RunNonBlocking(MediaServer.ListenAsync(), exc => _logger.Warn("Failed to start MediaServer"));
            }
        }

        private void PrepareForLocalTracks(IEnumerable<ITrack> tracks)
        {
            // Null entries are skipped, and a single local track is enough to start the server
            // once.
            if (tracks == null) return;

            // Check if any track is local
            if (tracks.Any(track => track != null && track.ContentSource == ContentSource.Local) && !MediaServer.IsListening)
            {
                BackgroundTask.RunNonBlocking(MediaServer.ListenAsync(), exc => _logger.Warn("Failed to start MediaServer"));
            }
        }
    }
}
