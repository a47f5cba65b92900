/*
 * Adapts the shared TelveRoer player to the product play-queue interface and accepts only Tidal
 * content. The player is read once from the static TelveRoer.Player when the manager is created.
 * Every member that uses it checks it for null first, so a missing player gives false, -1 or a
 * no-op instead of an exception. Play requests funnel into PlayTracksNowAsync, which wraps each
 * ITrack in a TelveRoerTrackInfo tagged as Tidal before passing the list to the player, and
 * play-next requests wrap tracks the same way. Shuffle and repeat settings are read from and
 * written to the player's own flags.
 */
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Logging;
using OneApp.SharedPlatforms.Services.RalvinexMediaManager;
using OneApp.Utilities;

namespace OneApp.SharedPortableAudio.Managers
{
    public class TelveRoerPlayQueueManager : IProductPlayQueueManager
    {
        /// <summary>
        /// Captured once at construction and readonly, so if TelveRoer.Player was null then, the
        /// manager has no player for its whole lifetime.
        /// </summary>
        private readonly TelveRoer? _telveRoer = TelveRoer.Player;
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TelveRoerPlayQueueManager));
        public TelveRoerPlayQueueManager()
        {
        }

        public int CurrentPlayingIndex
        {
            // -1 stands for no player; otherwise the player's index is passed through unchanged.
            get => _telveRoer?.CurrentIndex ?? -1;
        }
        public Task<bool> InsertAndPlayAsync(string id, ContainerMetadata.ContainerTypeEnum? containerType, Core.Models.Product.Media.MusicProviderTypesEnum mediaProviderType, int index = 0, Core.Enums.Media.MediaSortingOptionsEnum sortingOption = Core.Enums.Media.MediaSortingOptionsEnum.NotApplicable)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }
        public Task<bool> InsertToQueueAsync(string id, ContainerMetadata.ContainerTypeEnum? containerType, Core.Models.Product.Media.MusicProviderTypesEnum mediaProviderType, int? index)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }
        public Task ClearQueueAsync()
        {
            // Completes at once whether or not a player exists; with no player there is nothing to
            // clear.
            _telveRoer?.ClearQueue();
            return Task.CompletedTask;
        }
        public Task MoveTrackAsync(string playQueueId, ItemMovedEventArgs eventArgs)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }
        public Task<bool> RemoveTrackAsync(PlaybackNode node)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }
        public Task<bool> RemoveTrackAsync(string playQueueId)
        {
            // Reports true whenever a player exists, whether or not an item with that id was in
            // the queue; false only when there is no player.
            if (_telveRoer != null)
            {
                _telveRoer.RemoveItemFromQueue(playQueueId);
                return Task.FromResult(true);
            }
            return Task.FromResult(false);
        }
        public Task<bool> AddToQueueAndPlayNowAsync(Core.Models.Product.Playback.TrackInfo.AppTrack trackViewModel, Core.Models.Product.Media.MusicProviderTypesEnum mediaProviderType)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }
        public Task<bool> PlayTrackNowAsync(Core.Models.Product.Playback.TrackInfo.AppTrack trackViewModel, Core.Models.Product.Media.MusicProviderTypesEnum mediaProviderType)
        {
            // Rejected with an error log before any list is built; PlayTracksNowAsync repeats the
            // same Tidal check.
            if (mediaProviderType != Core.Models.Product.Media.MusicProviderTypesEnum.tidal)
            {
                _logger.Error("PlayTracksNow called for  different than tidal");
                return Task.FromResult(false);
            }
            // A single track becomes a one-element list, so it takes the same wrapping and
            // PlayAsync path as multi-track requests.
            var tracks = new List<ITrack> { trackViewModel };
            return PlayTracksNowAsync(tracks, null, mediaProviderType);
        }
        /// <summary>
        /// No provider check here, unlike the AppTrack overload; a non-Tidal provider is rejected
        /// and logged inside PlayTracksNowAsync.
        /// </summary>
        public Task<bool> PlayTrackNowAsync(ITrack track, Core.Models.Product.Media.MusicProviderTypesEnum mediaProviderType)
        {
            var tracks = new List<ITrack> { track };
            return PlayTracksNowAsync(tracks, null, mediaProviderType);
        }
        public Task<bool> PlayTracksFromSelectionAsync(ICollection<ITrack> tracks, int trackIndex, ContainerMetadata.ContainerTypeEnum type, Core.Models.Product.Media.MusicProviderTypesEnum mediaProviderType, string? id = null)
        {
            // Drops the tracks before trackIndex, so playback starts at the selected one: with
            // five tracks and trackIndex 2 the list holds the third to fifth. An index past the
            // end gives an empty list, and zero or a negative index keeps every track, as Skip
            // does.
            var tracksToPlay = tracks.Skip(trackIndex).ToList();
            return PlayTracksNowAsync(tracksToPlay, null, mediaProviderType);
        }
        public async Task<bool> PlayTracksNowAsync(List<ITrack> tracks, ContainerMetadata.ContainerTypeEnum? containerType, Core.Models.Product.Media.MusicProviderTypesEnum mediaProviderType, bool clearPlayQueue = false, string? id = null, int index = 0, Core.Enums.Media.MediaSortingOptionsEnum sortingOption = Core.Enums.Media.MediaSortingOptionsEnum.NotApplicable)
        {
            if (mediaProviderType != Core.Models.Product.Media.MusicProviderTypesEnum.tidal)
            {
                _logger.Error("PlayTracksNow called for source different than tidal");
                return false;
            }
            if (_telveRoer != null)
            {
                // Each track is tagged as Tidal content to match the provider check above. The
                // list is materialised before the player call.
                var trackInfoToPlay = tracks.Select(x => new TelveRoerTrackInfo(TelveRoerContentSupplierTypesEnum.Tidal, x)).ToList();
                return await _telveRoer.PlayAsync(trackInfoToPlay, false, false);
            }
            return false;
        }
        public Task<bool> PlayTracksNextAsync(List<Core.Models.Product.Playback.TrackInfo.AppTrack> trackViewModels, ContainerMetadata.ContainerTypeEnum? containerType, Core.Models.Product.Media.MusicProviderTypesEnum mediaProviderType, string? id = null)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }
        public Task<bool> PlayTracksLastAsync(List<Core.Models.Product.Playback.TrackInfo.AppTrack> trackViewModels, ContainerMetadata.ContainerTypeEnum? containerType, Core.Models.Product.Media.MusicProviderTypesEnum mediaProviderType, string? id = null)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }
        public Task<bool> PlayTrackLastAsync(Core.Models.Product.Playback.TrackInfo.AppTrack track, Core.Models.Product.Media.MusicProviderTypesEnum mediaProviderType)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }
        public Task<bool> StartQueueAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }
        public Task<(bool Shuffle, bool Repeat)> GetPlayQueueSettingsAsync()
        {
            // With no player, each flag falls back to false on its own; the tuple order is
            // (Shuffle, Repeat).
            return Task.FromResult((_telveRoer?.IsShuffleEnabled ?? false, _telveRoer?.IsRepeatEnabled ?? false));
        }
        public Task SetPlayQueueSettingsAsync(bool shuffle, bool repeat)
        {
            if (_telveRoer != null)
            {
                // A flag is toggled only when it differs from the requested value. For example,
                // with repeat on and shuffle off, a call with (false, false) toggles repeat once
                // and leaves shuffle alone.
                if (repeat != _telveRoer.IsRepeatEnabled)
                {
                    _telveRoer.ToggleRepeat();
                }
                // Shuffle comes last because its toggle is asynchronous and its task is returned
                // to the caller; by then repeat has already been toggled synchronously.
                if (shuffle != _telveRoer.IsShuffleEnabled)
                {
                    return _telveRoer.ToggleShuffleAsync();
                }
            }
            return Task.CompletedTask;
        }
        public Task<bool> PlayDlnaTracksNowAsync(List<ITrack> tracks, int startIndex)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }
        public Task<bool> PlayDlnaTracksNextAsync(List<ITrack> tracks, int startIndex)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }
        public Task<bool> PlayDlnaTracksLastAsync(List<ITrack> tracks, int startIndex)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }
        public Task<bool> PlayDlnaTrackNowAsync(ITrack track)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }
        public Task<bool> PlayDlnaTrackNextAsync(ITrack track)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }
        public Task<bool> PlayDlnaTrackLastAsync(ITrack track)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }
        public void Dispose()
        {
        }
        public async Task<bool> PlayTracksNextAsync(List<ITrack> tracks, ContainerMetadata.ContainerTypeEnum? containerType, Core.Models.Product.Media.MusicProviderTypesEnum mediaProviderType, bool clearPlayQueue = false, string? id = null)
        {
            if (mediaProviderType != Core.Models.Product.Media.MusicProviderTypesEnum.tidal)
            {
                _logger.Error("PlayTracksNext called for source different than tidal");
                return false;
            }
            // A request to clear the queue is handed to PlayTracksNowAsync as a play-now request,
            // instead of inserting the tracks after the current one.
            if (clearPlayQueue)
            {
                return await PlayTracksNowAsync(tracks, containerType, mediaProviderType, clearPlayQueue);
            }
            if (_telveRoer == null)
            {
                _logger.Error("TelveRoer init failed");
                return false;
            }
            var trackInfoToPlay = tracks.Select(x => new TelveRoerTrackInfo(TelveRoerContentSupplierTypesEnum.Tidal, x)).ToList();

            // Nothing returned by the insert is used, so true follows any insert that completes
            // without throwing.
            await _telveRoer.InsertTracksAsNextAsync(trackInfoToPlay);
            return true;
        }

        public async Task<bool> PlayTrackNextAsync(Core.Models.Product.Playback.TrackInfo.AppTrack appTrack, Core.Models.Product.Media.MusicProviderTypesEnum mediaProviderType)
        {
            // A non-Tidal provider is refused here without logging, unlike PlayTracksNextAsync.
            if (mediaProviderType != Core.Models.Product.Media.MusicProviderTypesEnum.tidal)
            {
                return false;
            }

            if (_telveRoer != null)
            {
                var telveRoerTrackInfo = new TelveRoerTrackInfo(TelveRoerContentSupplierTypesEnum.Tidal, appTrack);
                await _telveRoer.InsertTrackAsNextAsync(telveRoerTrackInfo);
                return true;
            }
            return false;
        }

        public Task<bool> PlayTrackNextAsync(ITrack track, Core.Models.Product.Media.MusicProviderTypesEnum mediaProviderType)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }
    }
}
