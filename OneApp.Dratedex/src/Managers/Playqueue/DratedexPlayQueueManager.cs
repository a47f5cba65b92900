/*
 * Implements the product play queue contract by forwarding most operations to an
 * IPlayQueueManipulator. ClearQueueAsync is the exception: it goes through the PlayQueueControl of
 * the product currently selected in IProductManager. Container types, music provider types, ids,
 * sort options and clear flags in the signatures are accepted but not passed on. Members with no
 * counterpart here hand a fixed result, such as false, (false, false) or -1, to a
 * DebugTask.ShouldNotBeCalled helper and return what that helper gives back.
 */
using OneApp.Dratedex.Models;
using OneApp.Core.Constants;
using OneApp.Core.Enums.Media;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Media;
using OneApp.Core.Models.Product.Playback;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.PlayQueue;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SharedPlatforms.Extensions;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.Dratedex.Managers.Playqueue;

public class DratedexPlayQueueManager : IProductPlayQueueManager, IDisposable
{
    /// <summary>
    /// Target of every queue edit except clearing, which is done through PlayQueueControl instead.
    /// </summary>
    private readonly IPlayQueueManipulator _playQueueManipulator;

    private readonly IProductManager _productManager;

    public DratedexPlayQueueManager(IProductManager productManager, IPlayQueueManipulator playQueueManipulator)
    {
        _productManager = productManager;
        _playQueueManipulator = playQueueManipulator;
    }

    /// <summary>
    /// The value handed to DebugTask is -1, not an index read from any queue.
    /// </summary>
    public int CurrentPlayingIndex => DebugTask.ShouldNotBeCalledValue(-1, null, nameof(CurrentPlayingIndex));
    /// <summary>
    /// Null when nothing is selected or the selection is not an DratedexProduct, so calls through this
    /// property do nothing in those cases.
    /// </summary>
    private IPlayQueueControl? PlayQueueControl => (_productManager.SelectedProduct as DratedexProduct)?.PlayQueueControl;

    /// <summary>
    /// Holds no resources of its own; the product manager and manipulator are not disposed here.
    /// </summary>
    public void Dispose()
    {
    }

    /// <summary>
    /// Returns an already completed task whether or not a DratedexProduct is selected, so the
    /// caller cannot tell whether anything was cleared.
    /// </summary>
    public Task ClearQueueAsync()
    {
        PlayQueueControl?.ClearPlayQueue();
        return Task.FromResult(true);
    }

    /// <summary>
    /// Only the target index and the direction reach the manipulator; the source position is used
    /// just to compute moveDown. Moving from 2 to 5 gives true, 5 to 2 gives false, and equal
    /// positions also give false.
    /// </summary>
    public Task MoveTrackAsync(string playQueueId, ItemMovedEventArgs eventArgs)
    {
        var fromIndex = eventArgs.FromPosition;
        var toIndex = eventArgs.ToPosition;
        var moveDown = toIndex > fromIndex;

        return _playQueueManipulator.MoveTrackAsync(playQueueId, toIndex, moveDown);
    }

    public Task<bool> RemoveTrackAsync(PlaybackNode node)
    {
        return _playQueueManipulator.DeleteTrackAsync(node);
    }

    public Task<bool> RemoveTrackAsync(string queueItemId)
    {
        return DebugTask.ShouldNotBeCalledAsync<bool>(false, null, nameof(RemoveTrackAsync));
    }

    public async Task<bool> AddToQueueAndPlayNowAsync(AppTrack track, MusicProviderTypesEnum musicProviderType)
    {
        return await PlayTrackNowAsync(track, musicProviderType);
    }

    /// <summary>
    /// Only the tracks and trackIndex are forwarded; type, provider and id are ignored.
    /// </summary>
    public Task<bool> PlayTracksFromSelectionAsync(ICollection<ITrack?>? tracks, int trackIndex, ContainerTypeEnum type, MusicProviderTypesEnum musicProviderType, string id)
    {
        return _playQueueManipulator.PlayTracksFromSelectionAsync(tracks, trackIndex);
    }

    /// <summary>
    /// An empty list returns false without calling the manipulator; a null list makes Any throw
    /// ArgumentNullException.
    /// </summary>
    public Task<bool> PlayTracksNowAsync(List<ITrack> tracks, ContainerTypeEnum? containerType, MusicProviderTypesEnum musicProviderType, bool clearPlayQueue = false, string? id = null, int index = 0, MediaSortingOptionsEnum sortingOption = default)
    {
        if (!tracks.Any())
        {
            return Task.FromResult(false);
        }

        return _playQueueManipulator.PlayTracksNowAsync(tracks);
    }

    public Task<bool> PlayTracksNextAsync(List<AppTrack?>? appTracks, ContainerTypeEnum? containerType, MusicProviderTypesEnum musicProviderType, string? id = null)
    {
        // Cast throws ArgumentNullException when appTracks is null, while null entries pass
        // through as null references.
        var tracks = appTracks!.Cast<ITrack>().ToList();
        return _playQueueManipulator.PlayTracksNextAsync(tracks);
    }

    public Task<bool> PlayTracksNextAsync(List<ITrack> tracks, ContainerTypeEnum? containerType, MusicProviderTypesEnum musicProviderType, bool clearPlayQueue = false, string? id = null)
    {
        return _playQueueManipulator.PlayTracksNextAsync(tracks);
    }

    public Task<bool> PlayTracksLastAsync(List<AppTrack?>? appTracks, ContainerTypeEnum? containerType, MusicProviderTypesEnum musicProviderType, string? id = null)
    {
        var tracks = appTracks!.Cast<ITrack>().ToList();
        return _playQueueManipulator.PlayTracksLastAsync(tracks);
    }

    public Task<bool> PlayTrackNowAsync(AppTrack track, MusicProviderTypesEnum musicProviderType)
    {
        return _playQueueManipulator.PlayTrackNowAsync(track);
    }

    public Task<bool> PlayTrackNowAsync(ITrack track, MusicProviderTypesEnum musicProviderType)
    {
        return _playQueueManipulator.PlayTrackNowAsync(track);
    }

    public Task<bool> PlayTrackNextAsync(AppTrack track, MusicProviderTypesEnum musicProviderType)
    {
        return _playQueueManipulator.PlayTrackNextAsync(track);
    }

    public Task<bool> PlayTrackNextAsync(ITrack track, MusicProviderTypesEnum musicProviderType)
    {
        return _playQueueManipulator.PlayTrackNextAsync(track);
    }

    public Task<bool> PlayTrackLastAsync(AppTrack track, MusicProviderTypesEnum musicProviderType)
    {
        return _playQueueManipulator.PlayTrackLastAsync(track);
    }

    /// <summary>
    /// Drops the tracks before startIndex. With five tracks and startIndex 2, GetRange(2, 3) keeps
    /// items 2, 3 and 4 in a new list, and the caller's list is left unchanged. A startIndex equal
    /// to Count gives an empty list that is still forwarded, and a negative or larger startIndex
    /// makes GetRange throw.
    /// </summary>
    public Task<bool> PlayDlnaTracksNowAsync(List<ITrack> tracks, int startIndex)
    {
        tracks = tracks.GetRange(startIndex, tracks.Count - startIndex);
        return _playQueueManipulator.PlayTracksNowAsync(tracks);
    }

    /// <summary>
    /// Slices the list the same way as PlayDlnaTracksNowAsync, then hands the result to
    /// PlayTracksNextAsync.
    /// </summary>
    public Task<bool> PlayDlnaTracksNextAsync(List<ITrack> tracks, int startIndex)
    {
        tracks = tracks.GetRange(startIndex, tracks.Count - startIndex);
        return _playQueueManipulator.PlayTracksNextAsync(tracks);
    }

    /// <summary>
    /// Slices the list the same way as PlayDlnaTracksNowAsync, then hands the result to
    /// PlayTracksLastAsync.
    /// </summary>
    public Task<bool> PlayDlnaTracksLastAsync(List<ITrack> tracks, int startIndex)
    {
        tracks = tracks.GetRange(startIndex, tracks.Count - startIndex);
        return _playQueueManipulator.PlayTracksLastAsync(tracks);
    }

    public Task<bool> PlayDlnaTrackNowAsync(ITrack track)
    {
        return _playQueueManipulator.PlayTrackNowAsync(track);
    }

    public Task<bool> PlayDlnaTrackNextAsync(ITrack track)
    {
        return _playQueueManipulator.PlayTrackNextAsync(track);
    }

    public Task<bool> PlayDlnaTrackLastAsync(ITrack track)
    {
        return _playQueueManipulator.PlayTrackLastAsync(track);
    }

    /// <summary>
    /// The result handed to DebugTask is false, so callers see a failed insert.
    /// </summary>
    public Task<bool> InsertAndPlayAsync(string? id, ContainerTypeEnum? containerType, MusicProviderTypesEnum musicProviderType, int index = 0, MediaSortingOptionsEnum sortingOption = default)
    {
        return DebugTask.ShouldNotBeCalledAsync<bool>(false, null, nameof(InsertAndPlayAsync));
    }

    /// <summary>
    /// The tuple handed to DebugTask is (false, false), so callers see shuffle and repeat both off.
    /// </summary>
    public Task<(bool Shuffle, bool Repeat)> GetPlayQueueSettingsAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<(bool shuffle, bool repeat)>((false, false), null, nameof(GetPlayQueueSettingsAsync));
    }

    public Task SetPlayQueueSettingsAsync(bool shuffle, bool repeat)
    {
        return DebugTask.ShouldNotBeCalledAsync(caller: nameof(SetPlayQueueSettingsAsync));
    }

    public Task<bool> StartQueueAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<bool>(false, null, nameof(StartQueueAsync));
    }

    public Task<bool> InsertToQueueAsync(string? id, ContainerTypeEnum? containerType, MusicProviderTypesEnum musicProviderType, int? index)
    {
        return DebugTask.ShouldNotBeCalledAsync<bool>(false, null, nameof(InsertToQueueAsync));
    }
}
