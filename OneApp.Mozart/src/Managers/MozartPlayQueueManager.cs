/*
 * Turns app-level play-queue requests (play now, next or last, remove, move, clear, shuffle and
 * repeat settings) into calls on the play-queue API and reports whether each request was accepted.
 * Most public methods first check playback preconditions through the player helper service. They
 * then work out a queue position and pass the work to InsertAndPlayAsync or InsertToQueueAsync,
 * which map container types to prefixed ids and provider values. "Next" positions come from the
 * now-playing queue id, which content-metadata notifications keep up to date and which is matched
 * against the playback manager's track list; "last" positions come from a queue-count request.
 * DLNA track lists are inserted one by one: the first two are awaited, and a non-blocking
 * background loop inserts the rest and then refreshes the queue items.
 */
using System.Collections.Immutable;
using OneApp.Core.Enums.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Media;
using OneApp.Core.Models.Product.Playback;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.Queue;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Logging;
using OneApp.Mozart.Api;
using OneApp.Mozart.Models.Playback;
using OneApp.Mozart.Notifications;
using OneApp.Mozart.Utilities;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.Mozart.Managers;

/// <summary>
/// Subscribes to content-metadata notifications in its constructor and unsubscribes in Dispose, so
/// each instance should be disposed to stop the handler from updating it.
/// </summary>
internal class MozartPlayQueueManager : IProductPlayQueueManager, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("MozartPlayQueueManager");

    private const long CooldownDuration = 2000;

    private readonly IProductManager _productManager;
    private readonly INewProductPlaybackManager _newProductPlaybackManager;
    private readonly IPlayerHelperService _playerHelperService;
    private readonly INewMusicManager _newMusicManager;
    private readonly MozartPlayQueueApi _playqueueApi;
    private readonly IMozartNotificationHandler _mozartNotificationHandler;

    /// <summary>
    /// Queue item id of the item now playing, written only by OnContentMetadata and read by
    /// CurrentPlayingIndex. It stays Guid.Empty until the first notification carrying a QueueId
    /// arrives.
    /// </summary>
    private Guid _nowPlayingId;

    public MozartPlayQueueManager(MozartApi mozartApi, IMozartNotificationHandler mozartNotificationHandler, IPlayerHelperService playerHelperService, IProductManager productManager, INewProductPlaybackManager newProductPlaybackManager, INewMusicManager newMusicManager)
    {
        _productManager = productManager;
        _newProductPlaybackManager = newProductPlaybackManager;
        _playerHelperService = playerHelperService;
        _mozartNotificationHandler = mozartNotificationHandler;
        _newMusicManager = newMusicManager;
        _playqueueApi = mozartApi.PlayQueueApi;
        _mozartNotificationHandler.OnContentMetadata += OnContentMetadata;
    }

    /// <summary>
    /// Searches the current track list for the first non-null entry whose PlayQueueItemId equals
    /// the string form of _nowPlayingId, and returns its position. A null track list gives -1.
    /// Callers treat any negative value as "nothing playing" and fall back to their own default
    /// position. Example: a match at position 3 makes "next" inserts go to position 4.
    /// </summary>
    public int CurrentPlayingIndex => Tracks?.IndexOf(Tracks?.FirstOrDefault(x => x != null && x.PlayQueueItemId.Equals(_nowPlayingId.ToString()))) ?? -1;

    /// <summary>
    /// Snapshot of the queue held by the playback manager's QueueBehavior. It may be null before
    /// any queue has been loaded.
    /// </summary>
    private List<PlayerTrackMetadata>? Tracks => _newProductPlaybackManager.QueueBehavior.Value;

    public void Dispose()
    {
        // Detaches the handler so later notifications no longer change _nowPlayingId.
        _mozartNotificationHandler.OnContentMetadata -= OnContentMetadata;
    }

    /// <summary>
    /// Inserts content at a position and starts playback there. Provider and sort option are mapped
    /// to their API values, and the id is rewritten by ConvertIdAndType. It performs no
    /// precondition check itself; its public callers do that first.
    /// </summary>
    public async Task<bool> InsertAndPlayAsync(string id,
                                               ContainerMetadata.ContainerTypeEnum? containerType,
                                               MusicProviderTypesEnum mediaProviderType,
                                               int index = 0,
                                               MediaSortingOptionsEnum sortingOption = default)
    {
        // A DLNA track container forces the Dlna provider whatever mediaProviderType says. Any
        // other case goes through ToMozartMediaProviderType, which throws ArgumentException for
        // providers other than Deezer, Tidal and Dlna.
        MozartPlayQueueItemTypeValue providerType = containerType == ContainerMetadata.ContainerTypeEnum.DlnaTrack
                                                        ? MozartPlayQueueItemTypeValue.Dlna
                                                        : ToMozartMediaProviderType(mediaProviderType);

        // Unknown sorting options fall back to sorting by name.
        MozartPlayQueueItemPlaylistSortBy sortOption = ToMozartSortingOption(sortingOption);

        (MozartPlayQueueItemType2 type, string newId) = ConvertIdAndType(id, containerType);

        // This call is async, it returns before the item is inserted and played - hence we return `true` meaning request was successful.
        MozartEmptyResponse response = await _playqueueApi.InsertIntoPlayQueue(newId,
                                                                          index,
                                                                          providerType,
                                                                          type,
                                                                          index,
                                                                          sortOption);
        return response.IsSuccessful;
    }

    /// <summary>
    /// Queues content without playing it. A null index is passed through unchanged, so the API
    /// picks the position. The sort is always by name, and there is no DLNA override, so an
    /// unsupported provider throws here.
    /// </summary>
    public async Task<bool> InsertToQueueAsync(string id, ContainerMetadata.ContainerTypeEnum? containerType, MusicProviderTypesEnum mediaProviderType, int? index)
    {
        (MozartPlayQueueItemType2 type, string newId) = ConvertIdAndType(id, containerType);
        MozartEmptyResponse response = await _playqueueApi.InsertIntoPlayQueue(newId,
                                                                          index,
                                                                          ToMozartMediaProviderType(mediaProviderType),
                                                                          type,
                                                                          null,
                                                                          MozartPlayQueueItemPlaylistSortBy.Name);
        return response.IsSuccessful;
    }

    /// <summary>
    /// The API result is ignored, so callers cannot tell whether the clear succeeded.
    /// </summary>
    public async Task ClearQueueAsync()
    {
        await _playqueueApi.ClearQueue();
    }

    public async Task MoveTrackAsync(string playQueueId, ItemMovedEventArgs eventArgs)
    {
        // Only the target position from the event args is sent; the item itself is identified by
        // playQueueId.
        await _playqueueApi.MoveTrack(playQueueId, eventArgs.ToPosition);
    }

    public async Task<bool> RemoveTrackAsync(PlayerTrackMetadata track)
    {
        // Each of the three RemoveTrackAsync overloads checks the Casting preconditions and
        // returns false without calling the API when they are not met.
        if (!_playerHelperService.HasEligiblePreconditions(PlayerServiceTypesEnum.Casting, _productManager))
        {
            return false;
        }

        MozartEmptyResponse response = await _playqueueApi.RemoveTrack(track.PlayQueueItemId);
        return response.IsSuccessful;
    }

    public async Task<bool> RemoveTrackAsync(PlaybackNode node)
    {
        if (!_playerHelperService.HasEligiblePreconditions(PlayerServiceTypesEnum.Casting, _productManager))
        {
            return false;
        }

        // A node without a queue item id is still sent, as an empty string, rather than being
        // skipped.
        MozartEmptyResponse response = await _playqueueApi.RemoveTrack(node.PlayQueueItemId ?? string.Empty);
        return response.IsSuccessful;
    }

    public async Task<bool> RemoveTrackAsync(string queueItemId)
    {
        if (!_playerHelperService.HasEligiblePreconditions(PlayerServiceTypesEnum.Casting, _productManager))
        {
            return false;
        }

        MozartEmptyResponse response = await _playqueueApi.RemoveTrack(queueItemId);
        return response.IsSuccessful;
    }

    public async Task<bool> PlayTrackNowAsync(AppTrack track, MusicProviderTypesEnum mediaProviderType)
    {
        // Unlike the other entry points, this one checks preconditions for the service type mapped
        // from the provider, so Tidal is checked as Embedded.
        if (!_playerHelperService.HasEligiblePreconditions(ToPlayerServiceType(mediaProviderType), _productManager))
        {
            return false;
        }

        // Goes through the selected product's play queue instead of this instance. It returns
        // false when no product or queue is selected. The track is inserted at position 0 with no
        // container, so its id is sent as a plain track.
        bool successful = _productManager.SelectedProduct?.PlayQueue is not null
                          && await _productManager.SelectedProduct.PlayQueue.InsertAndPlayAsync(track.Id, null, mediaProviderType, 0);
        return successful;
    }

    public async Task<bool> AddToQueueAndPlayNowAsync(AppTrack track, MusicProviderTypesEnum mediaProviderType)
    {
        if (!_playerHelperService.HasEligiblePreconditions(PlayerServiceTypesEnum.Casting, _productManager))
        {
            return false;
        }

        // Example: if the current item is at position 3, the track is inserted and played at 4; if
        // nothing is playing, it goes to 0.
        int index = 0;
        if (CurrentPlayingIndex >= 0)
        {
            index = 1 + CurrentPlayingIndex;
        }

        return await InsertAndPlayAsync(track.Id, null, mediaProviderType, index);
    }

    public async Task<bool> PlayTracksFromSelectionAsync(ICollection<ITrack> tracks,
                                                         int trackIndex,
                                                         ContainerMetadata.ContainerTypeEnum type,
                                                         MusicProviderTypesEnum mediaProviderType,
                                                         string? id = null)
    {
        // Only the container id, its type and the start index reach the API; a null id returns
        // false before any call is made.
        if (id is null || !_playerHelperService.HasEligiblePreconditions(PlayerServiceTypesEnum.Casting, _productManager))
        {
            return false;
        }

        return await InsertAndPlayAsync(id, type, mediaProviderType, trackIndex);
    }

    public async Task<bool> PlayTracksNowAsync(List<ITrack> tracks,
                                               ContainerMetadata.ContainerTypeEnum? containerType,
                                               MusicProviderTypesEnum mediaProviderType,
                                               bool clearPlayQueue = false,
                                               string? id = null,
                                               int index = 0,
                                               MediaSortingOptionsEnum sortingOption = default)
    {
        // An empty list is rejected before the precondition check. Otherwise only the container id
        // is sent, not the individual tracks.
        if (!tracks.Any())
        {
            return false;
        }

        if (id is null || !_playerHelperService.HasEligiblePreconditions(PlayerServiceTypesEnum.Casting, _productManager))
        {
            return false;
        }

        // The clear is awaited first, but its outcome is not checked, so the insert is still
        // attempted if the clear failed.
        if (clearPlayQueue)
        {
            await ClearQueueAsync();
        }

        return await InsertAndPlayAsync(id, containerType, mediaProviderType, index, sortingOption);
    }

    public async Task<bool> PlayTracksNextAsync(List<ITrack> tracks,
                                                ContainerMetadata.ContainerTypeEnum? containerType,
                                                MusicProviderTypesEnum mediaProviderType,
                                                bool clearPlayQueue = false,
                                                string? id = null)
    {
        Unfinished.Tidal.FUTURE("Reuse this logic for play tracks where we use viewmodels - JDOE");

        if (!tracks.Any())
        {
            return false;
        }

        if (id is null || !_playerHelperService.HasEligiblePreconditions(PlayerServiceTypesEnum.Casting, _productManager))
        {
            return false;
        }

        if (clearPlayQueue)
        {
            await ClearQueueAsync();
        }

        // When nothing is playing, the index stays null and the API chooses the position.
        // AddToQueueAndPlayNowAsync uses 0 in that case instead.
        int? index = null;

        if (CurrentPlayingIndex >= 0)
        {
            index = 1 + CurrentPlayingIndex;
        }

        // Always insert into the queue, we don't want to play it
        return await InsertToQueueAsync(id, containerType, mediaProviderType, index);
    }

    public async Task<bool> PlayTracksNextAsync(List<AppTrack> tracks,
                                                ContainerMetadata.ContainerTypeEnum? containerType,
                                                MusicProviderTypesEnum mediaProviderType,
                                                string? id = null)
    {
        // This overload has no empty-list check; only the id and the preconditions decide whether
        // the insert is attempted.
        if (id is null || !_playerHelperService.HasEligiblePreconditions(PlayerServiceTypesEnum.Casting, _productManager))
        {
            return false;
        }

        int? index = null;
        if (CurrentPlayingIndex >= 0)
        {
            index = 1 + CurrentPlayingIndex;
        }

        // Always insert into the queue, we don't want to play it
        return await InsertToQueueAsync(id, containerType, mediaProviderType, index);
    }

    public async Task<bool> PlayTrackNextAsync(AppTrack track, MusicProviderTypesEnum mediaProviderType)
    {
        // The property pattern rejects a null track id and binds a non-null one to id in the same
        // step.
        if (track.Id is not { } id || !_playerHelperService.HasEligiblePreconditions(PlayerServiceTypesEnum.Casting, _productManager))
        {
            return false;
        }

        int? index = null;
        if (CurrentPlayingIndex >= 0)
        {
            index = 1 + CurrentPlayingIndex;
        }

        // Always insert into the queue, we don't want to play it
        return await InsertToQueueAsync(id, null, mediaProviderType, index);
    }

    public async Task<bool> PlayTracksLastAsync(List<AppTrack> tracks,
                                                ContainerMetadata.ContainerTypeEnum? containerType,
                                                MusicProviderTypesEnum mediaProviderType,
                                                string? id = null)
    {
        if (id is null || !_playerHelperService.HasEligiblePreconditions(PlayerServiceTypesEnum.Casting, _productManager))
        {
            return false;
        }

        // The count result is read only when the request succeeded.
        var countResult = await _playqueueApi.GetItemsInQueueCount();
        if (!countResult.IsSuccessful)
        {
            return false;
        }

        // Example: a count of 7 gives index 8.
        int index = 1 + countResult.Result.Count;

        // Always insert into the queue, we don't want to play it
        return await InsertToQueueAsync(id, containerType, mediaProviderType, index);
    }

    public async Task<bool> PlayTrackLastAsync(AppTrack track, MusicProviderTypesEnum musicProviderType)
    {
        if (track.Id is not { } id || !_playerHelperService.HasEligiblePreconditions(PlayerServiceTypesEnum.Casting, _productManager))
        {
            return false;
        }

        var countResult = await _playqueueApi.GetItemsInQueueCount();

        if (!countResult.IsSuccessful)
        {
            return false;
        }

        // The position is computed from the count exactly as in PlayTracksLastAsync; a failed
        // count request returns false and inserts nothing.
        int index = 1 + countResult.Result.Count;

        // Always insert into the queue, we don't want to play it
        return await InsertToQueueAsync(id, null, musicProviderType, index);
    }

    public async Task<bool> StartQueueAsync()
    {
        // Passes an empty item id to PlayFromItem and returns only whether the request was
        // accepted.
        MozartEmptyResponse response = await _playqueueApi.PlayFromItem(string.Empty);
        return response.IsSuccessful;
    }

    public async Task<(bool Shuffle, bool Repeat)> GetPlayQueueSettingsAsync()
    {
        MozartResponse<MozartPlayQueueSettings> result = await _playqueueApi.GetQueueSettingsAsync();
        if (result.IsSuccessful)
        {
            // Any repeat mode other than None is reported as true, so different repeat modes all
            // collapse to one flag.
            return (result.Result.Shuffle, result.Result.Repeat != MozartPlayQueueSettingsRepeat.None);
        }

        // A failed request reads the same as shuffle and repeat both being off.
        return (false, false);
    }

    public async Task SetPlayQueueSettingsAsync(bool shuffle, bool repeat)
    {
        // The API result is ignored.
        await _playqueueApi.SetQueueSettingsAsync(shuffle, repeat);
    }

    public async Task<bool> PlayDlnaTracksNowAsync(List<ITrack> tracks, int startIndex)
    {
        // The three list wrappers differ only in the insert option they pass to
        // PlayDlnaTracksAsync.
        return await PlayDlnaTracksAsync(tracks, startIndex, PlaybackInsertOptions.PlayQueueNow);
    }

    public async Task<bool> PlayDlnaTracksNextAsync(List<ITrack> tracks, int startIndex)
    {
        return await PlayDlnaTracksAsync(tracks, startIndex, PlaybackInsertOptions.PlayQueueNext);
    }

    public async Task<bool> PlayDlnaTracksLastAsync(List<ITrack> tracks, int startIndex)
    {
        return await PlayDlnaTracksAsync(tracks, startIndex, PlaybackInsertOptions.PlayQueueLast);
    }

    public async Task<bool> PlayDlnaTrackNowAsync(ITrack track)
    {
        // A blank or whitespace source URL returns false without calling the API.
        if (!HasEligibleUri(track))
        {
            return false;
        }

        return await InsertAndPlayAsync(track, ContainerMetadata.ContainerTypeEnum.DlnaTrack, 0);
    }

    public async Task<bool> PlayDlnaTrackNextAsync(ITrack track)
    {
        if (!HasEligibleUri(track))
        {
            return false;
        }

        // Falls back to position 0 when nothing is playing, whereas PlayTracksNextAsync leaves the
        // index null in that case.
        int index = 0;
        if (CurrentPlayingIndex >= 0)
        {
            index = 1 + CurrentPlayingIndex;
        }

        // Always insert into the queue, we don't want to play it
        return await InsertToQueueAsync(track, ContainerMetadata.ContainerTypeEnum.DlnaTrack, index);
    }

    public async Task<bool> PlayDlnaTrackLastAsync(ITrack track)
    {
        if (!HasEligibleUri(track))
        {
            return false;
        }

        var countResult = await _playqueueApi.GetItemsInQueueCount();

        if (!countResult.IsSuccessful)
        {
            return false;
        }

        // Computes the position from the queue count as the other "last" methods do; a failed
        // count request returns false.
        int index = 1 + countResult.Result.Count;
        return await InsertToQueueAsync(track, ContainerMetadata.ContainerTypeEnum.DlnaTrack, index);
    }

    /// <summary>
    /// Uses the track's source URL as its id and sends the title, main artist name and larger image
    /// so the queue can show metadata; a missing artist or image is sent as null. Non-DLNA
    /// containers fall back to the Deezer provider.
    /// </summary>
    private async Task<bool> InsertAndPlayAsync(ITrack track, ContainerMetadata.ContainerTypeEnum? containerType, int index = 0)
    {
        MozartPlayQueueItemTypeValue providerType = containerType == ContainerMetadata.ContainerTypeEnum.DlnaTrack
                                                        ? MozartPlayQueueItemTypeValue.Dlna
                                                        : MozartPlayQueueItemTypeValue.Deezer;

        (MozartPlayQueueItemType2 type, string newId) = ConvertIdAndType(track.SourceUrl, containerType);

        // This call is async, it returns before the item is inserted and played - hence we return `true` meaning request was successful.
        MozartEmptyResponse response = await _playqueueApi.InsertIntoPlayQueue(newId,
                                                                          track.Title,
                                                                          track.MainArtist?.Name,
                                                                          track.Image?.GetImagePreferLarger(),
                                                                          index,
                                                                          providerType,
                                                                          type,
                                                                          index);
        return response.IsSuccessful;
    }

    /// <summary>
    /// Same mapping as the DLNA InsertAndPlayAsync, but only queues the track at the given
    /// position.
    /// </summary>
    private async Task<bool> InsertToQueueAsync(ITrack track, ContainerMetadata.ContainerTypeEnum? containerType, int? index)
    {
        MozartPlayQueueItemTypeValue providerType = containerType == ContainerMetadata.ContainerTypeEnum.DlnaTrack
                                                        ? MozartPlayQueueItemTypeValue.Dlna
                                                        : MozartPlayQueueItemTypeValue.Deezer;

        (MozartPlayQueueItemType2 type, string newId) = ConvertIdAndType(track.SourceUrl, containerType);

        MozartEmptyResponse response = await _playqueueApi.InsertIntoPlayQueue(newId,
                                                                          track.Title,
                                                                          track.MainArtist?.Name,
                                                                          track.Image?.GetImagePreferLarger(),
                                                                          index,
                                                                          providerType,
                                                                          type);
        return response.IsSuccessful;
    }

    private bool HasEligibleUri(ITrack track)
    {
        // A whitespace-only URL counts as missing.
        return !string.IsNullOrWhiteSpace(track.SourceUrl);
    }

    /// <summary>
    /// Inserts at most 50 tracks, counted from startIndex. The first chunk of up to two tracks is
    /// awaited and decides the return value; the rest are handed to a background loop. startIndex
    /// must lie between 0 and tracks.Count, or GetRange throws.
    /// </summary>
    private async Task<bool> PlayDlnaTracksAsync(List<ITrack> tracks, int startIndex, PlaybackInsertOptions insertOption)
    {
        int maxAddSize = 50;
        int chunkSize = 2;
        bool success = true;
        int index = 0;

        // "Last" appends after the current count. "Now" and "Next" insert just after the current
        // item, or at 0 when nothing is playing.
        if (insertOption == PlaybackInsertOptions.PlayQueueLast)
        {
            var countResult = await _playqueueApi.GetItemsInQueueCount();

            if (!countResult.IsSuccessful)
            {
                return false;
            }

            index = 1 + countResult.Result.Count;
        }
        else
        {
            if (CurrentPlayingIndex >= 0)
            {
                index = 1 + CurrentPlayingIndex;
            }
        }

        // Despite its name, endIndex here is the number of tracks to take. Example: 120 tracks
        // with startIndex 10 leave 110, which is capped to 50, so GetRange(10, 50) keeps tracks 10
        // to 59.
        int endIndex = tracks.Count - startIndex <= maxAddSize ? tracks.Count - startIndex : maxAddSize;
        tracks = tracks.GetRange(startIndex, endIndex);
        // Reset because the trimmed list now begins at the first requested track.
        startIndex = 0;

        // From here on, endIndex bounds the awaited first chunk: the smaller of the list size and
        // 2.
        endIndex = tracks.Count <= chunkSize ? tracks.Count : chunkSize;

        for (int i = startIndex; i < endIndex; i++)
        {
            // Insert first entry and play, if insert option is PlayQueueNow
            bool inserted = insertOption == PlaybackInsertOptions.PlayQueueNow && i == startIndex
                                ? HasEligibleUri(tracks[i]) && await InsertAndPlayAsync(tracks[i], ContainerMetadata.ContainerTypeEnum.DlnaTrack, index++)
                                : HasEligibleUri(tracks[i]) && await InsertToQueueAsync(tracks[i], ContainerMetadata.ContainerTypeEnum.DlnaTrack, index++);

            // A failure does not stop the loop; it only makes the overall result false.
            if (!inserted)
            {
                success = false;
            }
        }

        // Insert remaining entries
        BackgroundTask.RunNonBlocking(InsertToQueueAndForgetAsync(tracks, startIndex, chunkSize, index));
        return success;
    }

    /// <summary>
    /// Walks the list in chunks of chunkSize, starting after the first chunk, with sequential
    /// awaited inserts so that queue positions stay in order. Insert results are ignored, and
    /// ineligible tracks are skipped without using up a position.
    /// </summary>
    private async Task InsertToQueueAndForgetAsync(List<ITrack> tracks, int startIndex, int chunkSize, int queueIndex)
    {
        bool @continue = true;
        int counter = 0;
        while (@continue)
        {
            // Example with chunkSize 2 and 5 tracks: counter 0 covers tracks 2 and 3, counter 1
            // covers track 4. With 2 tracks or fewer, the first range is already empty and the
            // loop ends.
            int localStartIndex = startIndex + chunkSize + counter * chunkSize;
            int localEndIndex = localStartIndex + chunkSize >= tracks.Count ? tracks.Count : localStartIndex + chunkSize;

            for (int i = localStartIndex; i < localEndIndex; i++)
            {
                if (HasEligibleUri(tracks[i]))
                {
                    await InsertToQueueAsync(tracks[i], ContainerMetadata.ContainerTypeEnum.DlnaTrack, queueIndex++);
                }
            }

            // Short pause between chunks before checking whether any tracks remain.
            await Task.Delay(50);
            @continue = localEndIndex < tracks.Count;
            counter++;
        }

        // Delay getting the playqueue items - as the messages are handled async in the CLI-apps
        await Task.Delay(2000);
        // The refresh updates the track list that CurrentPlayingIndex searches.
        await _newProductPlaybackManager.GetPlayQueueItemsAsync();
    }

    private ContentSource Convert(string source)
    {
        return source switch
        {
            "deezer" => ContentSource.Deezer,
            "dlna" => ContentSource.Dlna,
            _ => ContentSource.Local,
        };
    }

    /// <summary>
    /// A null container sends the id as a plain track, with null replaced by "". Collection
    /// containers become Playlist items with a type prefix; for example, Album "123" becomes
    /// "album:123". A null id with a container leaves just the prefix.
    /// </summary>
    private (MozartPlayQueueItemType2 type, string newId) ConvertIdAndType(string? id, ContainerMetadata.ContainerTypeEnum? containerType)
    {
        if (containerType is not { } containerValue)
        {
            return (MozartPlayQueueItemType2.Track, id ?? "");
        }

        return containerValue switch
        {
            ContainerMetadata.ContainerTypeEnum.Album       => (MozartPlayQueueItemType2.Playlist, "album:" + id),
            ContainerMetadata.ContainerTypeEnum.ArtistRadio => (MozartPlayQueueItemType2.Playlist, "artistradio:" + id),
            ContainerMetadata.ContainerTypeEnum.TrackRadio  => (MozartPlayQueueItemType2.Playlist, "trackradio:" + id),
            ContainerMetadata.ContainerTypeEnum.TrackMix    => (MozartPlayQueueItemType2.Playlist, "trackmix:" + id),
            ContainerMetadata.ContainerTypeEnum.Mixes       => (MozartPlayQueueItemType2.Playlist, "favourites:" + id),
            ContainerMetadata.ContainerTypeEnum.Artist      => (MozartPlayQueueItemType2.Playlist, "artist:" + id),
            ContainerMetadata.ContainerTypeEnum.Playlist    => (MozartPlayQueueItemType2.Playlist, "playlist:" + id),
            ContainerMetadata.ContainerTypeEnum.Editorial   => (MozartPlayQueueItemType2.Playlist, "editorial:" + id),
            ContainerMetadata.ContainerTypeEnum.Track       => (MozartPlayQueueItemType2.Track, id ?? ""),

            _ => (MozartPlayQueueItemType2.Track, id ?? ""),
        };
    }

    private void OnContentMetadata(object? sender, NotificationEventArgs<MozartPlaybackContentMetadata> e)
    {
        // Notifications without a payload are ignored. A payload without QueueId resets the id to
        // Guid.Empty, which normally makes CurrentPlayingIndex find no match.
        if (e.Notification is { } metadata)
        {
            _nowPlayingId = metadata.QueueId ?? Guid.Empty;
        }
    }

    /// <summary>
    /// Throws ArgumentException for any provider other than Deezer, Tidal or Dlna. The exception is
    /// not caught in this class, so it surfaces as a faulted task from the insert methods.
    /// </summary>
    private MozartPlayQueueItemTypeValue ToMozartMediaProviderType(MusicProviderTypesEnum mediaProviderType)
    {
        return mediaProviderType switch
        {
            MusicProviderTypesEnum.Deezer => MozartPlayQueueItemTypeValue.Deezer,
            MusicProviderTypesEnum.Tidal  => MozartPlayQueueItemTypeValue.Tidal,
            MusicProviderTypesEnum.Dlna   => MozartPlayQueueItemTypeValue.Dlna,

            _ => throw new ArgumentException($"Unsupported media provider type: {mediaProviderType}", nameof(MusicProviderTypesEnum)),
        };
    }

    /// <summary>
    /// Used only by PlayTrackNowAsync: Tidal is checked as Embedded, Deezer and Dlna as Casting,
    /// and any other provider throws.
    /// </summary>
    private PlayerServiceTypesEnum ToPlayerServiceType(MusicProviderTypesEnum mediaProviderType)
    {
        return mediaProviderType switch
        {
            MusicProviderTypesEnum.Deezer => PlayerServiceTypesEnum.Casting,
            MusicProviderTypesEnum.Tidal  => PlayerServiceTypesEnum.Embedded,
            MusicProviderTypesEnum.Dlna   => PlayerServiceTypesEnum.Casting,

            _ => throw new ArgumentException($"Unsupported media provider type: {mediaProviderType}", nameof(MusicProviderTypesEnum)),
        };
    }

    private MozartPlayQueueItemPlaylistSortBy ToMozartSortingOption(MediaSortingOptionsEnum seeMoreSortOptionsEnum)
    {
        // DateModified has no matching API option and is sent as Name, as is any unlisted option.
        return seeMoreSortOptionsEnum switch
        {
            MediaSortingOptionsEnum.Album        => MozartPlayQueueItemPlaylistSortBy.Album,
            MediaSortingOptionsEnum.DateModified => MozartPlayQueueItemPlaylistSortBy.Name,
            MediaSortingOptionsEnum.Artist       => MozartPlayQueueItemPlaylistSortBy.Artist,
            MediaSortingOptionsEnum.ReleaseDate  => MozartPlayQueueItemPlaylistSortBy.Date,

            _ => MozartPlayQueueItemPlaylistSortBy.Name,
        };
    }
}
