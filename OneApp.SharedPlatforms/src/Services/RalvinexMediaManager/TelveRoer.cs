/*
 * Drives music playback by keeping an app-side play queue of track infos and the media manager's
 * queue of media items in step, matched by queue item id and by position. One instance is created
 * through InitResources and exposed as Player; the media manager is attached only on the first
 * play or skip, through InitPlayerSessionIfNeeded. Playback URLs are fetched lazily: before an
 * item plays, and for its previous and next neighbours, the URL is resolved and the media item is
 * replaced by a copy carrying that URI. Shuffle, repeat, reordering and insertion change both
 * queues together, and skipping from or finishing the last track starts a track radio whose
 * results are queued after it. Player events are passed on as MediaItemChanged, PlayStateChanged,
 * ProgressChanged and QueueChanged.
 */
using MediaManager;
using MediaManager.Library;
using MediaManager.Media;
using MediaManager.Playback;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using OneApp.Sources.Radio.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Api;
using OneApp.Strings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using MediaManager.Player;
using PositionChangedEventArgs = MediaManager.Playback.PositionChangedEventArgs;

namespace OneApp.SharedPlatforms.Services.RalvinexMediaManager;

public class TelveRoer
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TelveRoer));

    /// <summary>
    /// Short pause awaited after replacing items in the media queue and before playing from it or
    /// writing it again.
    /// </summary>
    private static readonly TimeSpan MediaQueueUpdateDelay = TimeSpan.FromMilliseconds(7);

    private readonly INotificationManager _notificationManager;

    private readonly PlaybackUrlRetriever _playbackUrlRetriever;
    private readonly INewMusicManager _newMusicManager;
    private readonly IRadioService _netRadioService;
    /// <summary>
    /// App-side queue; its indices are used directly as media queue indices, so both queues must
    /// keep the same order and length.
    /// </summary>
    private TelveRoAppQueue _currentAppPlayQueue;
    /// <summary>
    /// Null until InitPlayerSessionIfNeeded runs; members that use it without a null check need
    /// that to have happened first.
    /// </summary>
    private IMediaManager _mediaManager;
    /// <summary>
    /// Chooses between the Mobile and TV paths in PlayAsync and ToggleShuffleAsync.
    /// </summary>
    private PlatformType _platformType;

    /// <summary>
    /// Private, so InitResources is the only way to create the instance; the media session
    /// subscription is made here, before any media manager is attached.
    /// </summary>
    private TelveRoer(ITidalApi tidalApi,
        INotificationManager notificationManager,
        PlatformType type,
        INewMusicManager newMusicManager,
        IRadioService radioService,
        CoreDeviceInformation deviceInformation)
    {
        _notificationManager = notificationManager;
        _currentAppPlayQueue = new TelveRoAppQueue();
        _playbackUrlRetriever = new PlaybackUrlRetriever(tidalApi, deviceInformation);
        _platformType = type;
        _netRadioService = radioService;
        _newMusicManager = newMusicManager;
        
        MediaManagerSession.OnMediaSessionChanged += OnMediaSessionChanged;
    }

    /// <summary>
    /// Null until InitResources has been called.
    /// </summary>
    public static TelveRoer Player { get; private set; }

    public int CurrentIndex => _currentAppPlayQueue.CurrentIndex;

    /// <summary>
    /// Returns null when no media manager is attached or its queue has no current item. Otherwise
    /// it looks up the current media item's id in the app queue and falls back to the app queue's
    /// own current item when that id is not found.
    /// </summary>
    public TelveRoerTrackInfo CurrentMediaItem
    {
        get
        {
            if (_mediaManager?.Queue.HasCurrent != true)
            {
                return null;
            }

            return _currentAppPlayQueue.GetItemWithId(_mediaManager.Queue.Current.Id) ?? _currentAppPlayQueue.Current;
        }
    }

    public MediaPlayerState CurrentPlayState => _mediaManager.State;
    public TimeSpan CurrentProgress => _mediaManager.Position;
    public bool IsShuffleEnabled => _currentAppPlayQueue.IsShuffled;
    public bool IsRepeatEnabled => _currentAppPlayQueue.IsRepeating;
    public bool IsInitialised { get; private set; }
    /// <summary>
    /// Updated both by player state events and directly by PlayAsync, PauseAsync and NextAsync.
    /// </summary>
    public bool IsPlaying { get; private set; }

    /// <summary>
    /// Seed used to shuffle the media queue; DeShuffle needs the same value to restore the order,
    /// so a new key is drawn only when a new shuffle starts.
    /// </summary>
    public int ShuffleKey { get; private set; }

    public event EventHandler<TelveRoerTrackInfo> MediaItemChanged;
    public event EventHandler<MediaPlayerState> PlayStateChanged;
    public event EventHandler<TimeSpan> ProgressChanged;
    public event EventHandler QueueChanged;

    public static void InitResources(ITidalApi tidalApi,
        INotificationManager notificationManager,
        PlatformType type,
        INewMusicManager newMusicManager,
        IRadioService radioService,
        CoreDeviceInformation deviceInformation)
    {
        // Later calls keep the first instance and ignore their arguments.
        Player ??= new TelveRoer(tidalApi, notificationManager, type, newMusicManager, radioService, deviceInformation);
    }

    /// <summary>
    /// The media queue is cleared only if a media manager is attached; the app queue is cleared in
    /// every case.
    /// </summary>
    public void ClearQueue()
    {
        _mediaManager?.Queue.Clear();
        _currentAppPlayQueue.Clear();
        QueueChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Reorders the app queue first and then the media queue with the same positions, so both stay
    /// aligned. Afterwards the items now beside the current one get their URLs refreshed, since a
    /// move can place an unresolved track there. Being async void, it cannot be awaited by callers.
    /// </summary>
    public async void MoveItemInQueue(string queueItemId, int fromPosition, int toPosition)
    {
        _currentAppPlayQueue.Move(fromPosition, toPosition);
        _currentAppPlayQueue.PrintContent();
        
        _mediaManager.Queue.Move(fromPosition, toPosition);
        
        await UpdatePreviousItemIfNeededAsync();
        await UpdateNextItemIfNeededAsync();
        
        QueueChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// The app queue entry is removed by id even when no matching media item exists; neighbour URLs
    /// are refreshed only when a media item was actually removed.
    /// </summary>
    public async void RemoveItemFromQueue(string queueItemId)
    {
        _currentAppPlayQueue.Remove(queueItemId);

        var mediaItem = _mediaManager.Queue.FirstOrDefault(x => x.Id == queueItemId);
        if (mediaItem != null)
        {
            _mediaManager.Queue.Remove(mediaItem);
            await UpdateNextItemIfNeededAsync();
            await UpdatePreviousItemIfNeededAsync();
        }
        
        QueueChanged?.Invoke(this, null);
    }

    /// <summary>
    /// Resolves the URL of the app queue entry, takes its position in the app queue and uses that
    /// same position in the media queue. It then replaces the media item there with one carrying
    /// the URL, plays it and switches the session to music. Example: with a 5-item media queue, an
    /// app index of 5 or -1 logs a warning and returns without playing.
    /// </summary>
    public async Task PlayTrackInQueueAsync(string queueItemId)
    {
        if (string.IsNullOrEmpty(queueItemId))
        {
            return;
        }

        var playingItem = _currentAppPlayQueue.GetItemWithId(queueItemId);
        if (playingItem == null)
        {
            Debugger.Break();
            return;
        }

        await UpdateItemPlaybackUrlIfNeededAsync(playingItem);

        var index = _currentAppPlayQueue.GetPlayQueueItemIndex(queueItemId);
        if (index < 0 || index >= _mediaManager.Queue.Count)
        {
            _logger.Warn($"Error playing track, index is out of range. Index: {index}, queue length: {_mediaManager.Queue.Count}");
            return;
        }

        if (_mediaManager.Queue[index].Id != playingItem.QueueItemId)
        {
            Debugger.Break();
        }

        var updatedMediaItem = UpdateMediaItemWithMediaUri(_mediaManager.Queue[index], playingItem.PlaybackUrl);

        _mediaManager.Queue[index] = updatedMediaItem;

        await Task.Delay(MediaQueueUpdateDelay);

        await _mediaManager.PlayQueueItem(updatedMediaItem);

        MediaManagerSession.Instance.SwitchToMusicSession();
    }

    /// <summary>
    /// Plays the media queue's current item. It returns quietly when the app queue is empty, when
    /// the media queue has no current item, or when that item's id is unknown to the app queue. The
    /// index used for the write comes from the app queue, so it relies on both queues sharing
    /// positions.
    /// </summary>
    public async Task PlayCurrentAsync()
    {
        InitPlayerSessionIfNeeded();

        if (!_currentAppPlayQueue.HasItems)
        {
            _logger.Debug(() => "PlayQueue is empty");
            return;
        }

        var currentTrack = _mediaManager.Queue.Current;
        if (currentTrack == null)
        {
            return;
        }

        _logger.Debug(() => $"Track: {currentTrack.Id} {currentTrack.DisplayTitle} {currentTrack.MediaUri}");

        var mediaItem = _mediaManager.Queue.Current;

        var currentQueueItem = _currentAppPlayQueue.GetItemWithId(currentTrack.Id);
        if (currentQueueItem == null)
        {
            return;
        }
        
        // if we fetched the new url, need to update the main items in the queues
        await UpdateItemPlaybackUrlIfNeededAsync(currentQueueItem);

        var updatedMediaItem = UpdateMediaItemWithMediaUri(mediaItem, currentQueueItem.PlaybackUrl);

        var index = _currentAppPlayQueue.GetPlayQueueItemIndex(mediaItem.Id);
        _mediaManager.Queue[index] = updatedMediaItem;

        await Task.Delay(MediaQueueUpdateDelay);

        await _mediaManager.PlayQueueItem(updatedMediaItem);

        MediaManagerSession.Instance.SwitchToMusicSession();
    }

    /// <summary>
    /// IsPlaying is cleared before the pause completes; the StateChanged handler later sets it
    /// again from the reported player state.
    /// </summary>
    public Task PauseAsync()
    {
        IsPlaying = false;
        return _mediaManager.Pause();
    }

    /// <summary>
    /// The radio check runs first, so at the last track a true result means radio tracks were
    /// requested rather than a plain skip. Returns false and clears IsPlaying only when the app
    /// queue has no next item.
    /// </summary>
    public async Task<bool> NextAsync()
    {
        if (await TryPlayTrackRadio())
        {
            return true;
        }

        var nextItem = _currentAppPlayQueue.Next;
        if (nextItem != null)
        {
            InitPlayerSessionIfNeeded();
            await PlayTrackInQueueAsync(nextItem.QueueItemId);
            return true;
        }

        IsPlaying = false;
        return false;
    }

    /// <summary>
    /// Starts radio only when the current index is the last one. Example: with 4 tracks,
    /// CurrentIndex 3 equals 4 - 1 and starts radio. An empty queue never does, because total must
    /// be at least 1.
    /// </summary>
    public async Task<bool> TryPlayTrackRadio()
    {
        var total = _currentAppPlayQueue.Tracks.Count();
        if (total >= 1 && total - 1 == CurrentIndex)
        {
            await PlayRadioAsync();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Progress is measured from TrackPlaybackProgressInSec. Within 5 seconds of that point the
    /// previous track plays; later than that, the current track restarts. Example: a position of 12
    /// s with an offset of 0 gives 12, so the current track restarts, while 3 s plays the previous
    /// one. Returns true whenever there is a current item, even if no previous item exists.
    /// </summary>
    public async Task<bool> PreviousAsync()
    {
        var currentItem = _currentAppPlayQueue.Current;
        if (currentItem != null)
        {
            var timeToCheck = CurrentProgress.Subtract(TimeSpan.FromSeconds(_currentAppPlayQueue.TrackPlaybackProgressInSec));
            if (timeToCheck.TotalSeconds <= 5)
            {
                var previousItem = _currentAppPlayQueue.Previous;
                if (previousItem != null)
                {
                    InitPlayerSessionIfNeeded();
                    await PlayTrackInQueueAsync(previousItem.QueueItemId);
                }
            }
            else
            {
                await PlayTrackInQueueAsync(currentItem.QueueItemId);
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// The app queue flag is toggled first, and the media manager's repeat mode is then derived
    /// from it: All when on, None when off.
    /// </summary>
    public void ToggleRepeat()
    {
        _currentAppPlayQueue.ToggleRepeating();
        _mediaManager.RepeatMode = IsRepeatEnabled ? RepeatMode.All : RepeatMode.None;
    }

    /// <summary>
    /// Both the shuffle and its reversal go through the media queue using ShuffleKey. The app queue
    /// then takes over the resulting id order and makes the first media item current. That first
    /// item's URL is resolved because it becomes the current item. Queues with one track or none
    /// are left unchanged.
    /// </summary>
    public async Task ToggleShuffleAsync()
    {
        if (_currentAppPlayQueue.Tracks.Count <= 1)
        {
            // nothing to shuffle
            return;
        }
        
        await _mediaManager.Stop();
        if (_currentAppPlayQueue.IsShuffled)
        {
            _mediaManager.Queue.DeShuffle(ShuffleKey);
        }
        else
        {
            GenerateNewShuffleKey();
            _mediaManager.Queue.Shuffle(ShuffleKey);
        }

        var currentMediaItem = _mediaManager.Queue.First();
        await UpdateMediaItemInQueueWithURI(currentMediaItem);

        await Task.Delay(MediaQueueUpdateDelay);

        // Passing the media queue's id order keeps the app queue's positions aligned with it.
        _currentAppPlayQueue.ToggleShuffle(_mediaManager.Queue.Select(x => x.Id).ToList());
        _currentAppPlayQueue.SetCurrentItem(currentMediaItem.Id);

        switch (_platformType)
        {
            case PlatformType.Mobile:
                //  for some reason if we stop the queue the android version with start from 0 even if queue is currently on a different track
                await _mediaManager.Play();
                break;
            case PlatformType.TV:
                //  since in TV mode we use native player we need to recreate the player, stop alone cannot reset
                //  the player again
                _mediaManager.Queue.Clear();
                _mediaManager.Queue.CurrentIndex = 0;
                // New media items are built from the app queue, which has just taken over the
                // toggled id order.
                var mediaItems = ConvertTracksToMediaItems(_currentAppPlayQueue.Tracks);
                var mediaItem = await _mediaManager.Play(mediaItems);
                // The handler is called directly so that the current item and its neighbours are
                // synced for the item that Play returned.
                await OnMediaItemChanged(this, new MediaItemEventArgs(mediaItem));
                break;
        }
        
        MediaManagerSession.Instance.SwitchToMusicSession();
        QueueChanged?.Invoke(this, null);
    }

    /// <summary>
    /// Replaces everything with a new track list. It stops net radio if that is playing, clears the
    /// media queue, loads the app queue, optionally shuffles, resolves only the first track's URL,
    /// then fills and starts the player by platform. An exception is logged and gives false with
    /// IsPlaying cleared. An empty list gives false after QueueChanged has already fired.
    /// </summary>
    public async Task<bool> PlayAsync(List<TelveRoerTrackInfo> trackInfos, bool shuffle = false, bool repeat = false)
    {
        try
        {
            if (_netRadioService.IsPlaying)
            {
                _netRadioService.Stop();
            }
            
            InitPlayerSessionIfNeeded();
            _mediaManager.Queue.Clear();

            // Shuffle is passed as false; the shuffled order is applied by the block below
            // instead.
            _currentAppPlayQueue.SetTracks(trackInfos, false, repeat);
            if (shuffle && _currentAppPlayQueue.HasItems)
            {
                // The order comes from the media queue shuffled with ShuffleKey, so DeShuffle can
                // restore it later.
                GenerateNewShuffleKey();
                // The media queue is filled only to compute the shuffled order; it is cleared
                // again at the end of this block and refilled further down.
                ConvertTracksToMediaItems(_currentAppPlayQueue.Tracks).ToList().ForEach(_mediaManager.Queue.Add);
                _mediaManager.Queue.Shuffle(ShuffleKey);
                _currentAppPlayQueue.ToggleShuffle(_mediaManager.Queue.Select(x => x.Id).ToList());
                _currentAppPlayQueue.SetCurrentItem(_mediaManager.Queue.First().Id);
                _mediaManager.Queue.Clear();
            }
            QueueChanged?.Invoke(this, null);

            // Only this entry's URL is resolved up front. The other items start with whatever URL
            // they already carry and are resolved later as neighbours of the current item.
            var currentItem = _currentAppPlayQueue.Tracks.FirstOrDefault();
            if(currentItem == null)
            {
                return false;
            }

            await UpdateItemPlaybackUrlIfNeededAsync(currentItem);
            
            // ConvertTracksToMediaItems is deferred, so the media items are built when the
            // platform branch enumerates them.
            var mediaItems = ConvertTracksToMediaItems(_currentAppPlayQueue.Tracks);
            switch (_platformType)
            {
                case PlatformType.Mobile:
                    mediaItems.ForEach(_mediaManager.Queue.Add);
                    await _mediaManager.Play();
                    break;
                case PlatformType.TV:
                    // TV stops the player and resets the index to 0 before handing the new list to
                    // Play.
                    await _mediaManager.Stop();
                    _mediaManager.Queue.CurrentIndex = 0;
                    var mediaItem = await _mediaManager.Play(mediaItems);
                    await OnMediaItemChanged(this, new MediaItemEventArgs(mediaItem));
                    break;
                // For any other platform type nothing is queued or played, yet the method still
                // sets IsPlaying and returns true.
                default:
                    break;
            }
            
            MediaManagerSession.Instance.SwitchToMusicSession();
            
            IsPlaying = true;

            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Failed playing content, ex={ex.Message} stacktrace={ex.StackTrace}");
            IsPlaying = false;
        }
        return false;
    }

    /// <summary>
    /// position is in whole seconds.
    /// </summary>
    public Task SeekAsync(int position)
    {
        return _mediaManager.SeekTo(TimeSpan.FromSeconds(position));
    }

    public List<TelveRoerTrackInfo> GetPlayQueue()
    {
        return _currentAppPlayQueue.Tracks;
    }

    /// <summary>
    /// Ignored unless the music session is active. The track is inserted into the app queue first,
    /// and then into the media queue at the matching position.
    /// </summary>
    public async Task InsertTrackAsNextAsync(TelveRoerTrackInfo nextTrack)
    {
        if (MediaManagerSession.Instance.Type != MediaSessionType.Music)
        {
            return;
        }
        
        _currentAppPlayQueue.InsertTrackAsNext(nextTrack);
        await InsertTrackAsNextInMediaQueueAsync(nextTrack);

        await UpdateNextItemIfNeededAsync();
    }

    /// <summary>
    /// Walks the list backwards and inserts each track right after the current one, so the final
    /// order matches the input. Example: inserting [A, B] after X adds B, then A, giving X, A, B.
    /// Unlike the single-track version it checks no session type and resolves no URLs itself; only
    /// the item that ends up next is refreshed at the end.
    /// </summary>
    public Task InsertTracksAsNextAsync(IList<TelveRoerTrackInfo> nextTracks)
    {
        for (var i = nextTracks.Count() - 1; i >= 0; i--)
        {
            var trackToInsert = nextTracks[i];

            _currentAppPlayQueue.InsertTrackAsNext(trackToInsert);

            var indexToInsert = _mediaManager.Queue.CurrentIndex + 1;

            var mediaItem = MakeMediaItem(trackToInsert);

            _mediaManager.Queue.Insert(indexToInsert, mediaItem);
        }

        return UpdateNextItemIfNeededAsync();
    }

    /// <summary>
    /// Maps the current queue item id back to the track's own Id. Returns an empty string outside a
    /// music session or when nothing is current.
    /// </summary>
    public string GetCurrentTrackId()
    {
        if (MediaManagerSession.Instance.Type == MediaSessionType.Music)
        {
            var trackInfo = CurrentMediaItem;
            if (trackInfo != null)
            {
               return _currentAppPlayQueue?.GetItemWithId(trackInfo.QueueItemId)?.Id ?? string.Empty;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Attaches the shared media manager on first use and wires its events; IsInitialised keeps
    /// later calls from subscribing the handlers again.
    /// </summary>
    private void InitPlayerSessionIfNeeded()
    {
        if (!IsInitialised)
        {
            MediaManagerSession.Instance.InitialiseIfNeeded();
            _mediaManager = MediaManagerSession.Instance.MediaManager;

            _mediaManager.ClearQueueOnPlay = false;
            _mediaManager.StateChanged += MediaManager_StateChanged;
            _mediaManager.PositionChanged += OnPositionChanged;
            // The async handlers are wrapped in lambdas because the events take void-returning
            // delegates.
            _mediaManager.MediaItemChanged += async (s, e) => await OnMediaItemChanged(s, e);
            _mediaManager.MediaItemFailed += OnMediaItemFailed;
            _mediaManager.RetryPlayOnFailed = true;
            _mediaManager.MediaItemFinished += async (s, e) => await OnMediaItemFinished(s, e);
            
            MediaManager.CrossMediaManager.Current.Queue.Clear();

            IsInitialised = true;
        }
    }

    /// <summary>
    /// The upper bound of Random.Next is exclusive, so keys range from 0 to 9998.
    /// </summary>
    private void GenerateNewShuffleKey()
    {
        ShuffleKey = new Random().Next(0, 9999);
    }

    /// <summary>
    /// Seeks to the stored progress when it is zero or more; a negative value means no seek.
    /// </summary>
    private async Task SetStartPositionIfNeededAsync()
    {
        if (_currentAppPlayQueue.TrackPlaybackProgressInSec >= 0)
        {
            var startPosition = TimeSpan.FromSeconds(_currentAppPlayQueue.TrackPlaybackProgressInSec);
            await _mediaManager.SeekTo(startPosition);
        }
    }

    /// <summary>
    /// Forwards every state first, then updates IsPlaying: Playing sets it; Stopped, Paused and
    /// Failed clear it; any other state leaves it as it was.
    /// </summary>
    private void MediaManager_StateChanged(object sender, StateChangedEventArgs e)
    {
        PlayStateChanged?.Invoke(this, e.State);
        switch (e.State)
        {
            case MediaPlayerState.Playing:
            {
                IsPlaying = true;
                break;
            }
            case MediaPlayerState.Stopped:
            case MediaPlayerState.Paused:
            case MediaPlayerState.Failed:
            {
                IsPlaying = false;
                break;
            }
        }
    }

    /// <summary>
    /// Starts radio when the finished item sits at the last position. Example: with 3 tracks, media
    /// index 2 gives 2 + 1 == 3. An item missing from the media queue gives -1, which never
    /// matches, because at least one track is required.
    /// </summary>
    private async Task OnMediaItemFinished(object sender, MediaItemEventArgs e)
    {
        var itemIndex = _mediaManager.Queue.IndexOf(e.MediaItem);
        if (_currentAppPlayQueue.Tracks.Count() >= 1 &&
            _currentAppPlayQueue.Tracks.Count() == itemIndex + 1)
        {
            await PlayRadioAsync();
        }
    }

    /// <summary>
    /// Fetches a track radio seeded by the current app queue item and drops the first returned
    /// track. It inserts the rest after the current item and plays the new next one. A current item
    /// must exist in the app queue.
    /// </summary>
    private async Task PlayRadioAsync()
    {
        var tracks = await _newMusicManager.TidalMusicManager.GetTidalTrackRadioFromTrackIdAsync(_currentAppPlayQueue.Current.Id);

        if(tracks.Any())
        {
            var playerTracks = tracks.Select(x => new TelveRoerTrackInfo(TelveRoerContentSupplierTypesEnum.Tidal, x)).Skip(1).ToList();
            await InsertTracksAsNextAsync(playerTracks);

            var nextItem = _currentAppPlayQueue.Next;
            if (nextItem != null)
            {
                InitPlayerSessionIfNeeded();
                await PlayTrackInQueueAsync(nextItem.QueueItemId);
                QueueChanged?.Invoke(this, null);
            }
        }
    }

    private void OnPositionChanged(object sender, PositionChangedEventArgs e)
    {
        ProgressChanged?.Invoke(this, e.Position);
    }

    private void OnMediaItemFailed(object sender, MediaItemFailedEventArgs e)
    {
        _logger.Error($"Error: {e.Exeption}, {e.MediaItem?.MediaUri}");
    }

    /// <summary>
    /// Switching to the radio session empties only the app queue; the media queue is left as it is.
    /// </summary>
    private void OnMediaSessionChanged(object sender, MediaSessionType e)
    {
        if (e == MediaSessionType.Radio)
        {
            _currentAppPlayQueue.Clear();
            QueueChanged?.Invoke(this, null);
        }
    }

    /// <summary>
    /// Syncs the app queue's current item to the player's and refreshes its neighbours' URLs before
    /// they are needed. MediaItemChanged is raised only if the id is known to the app queue.
    /// </summary>
    private async Task OnMediaItemChanged(object sender, MediaItemEventArgs e)
    {
        if (e.MediaItem == null)
        {
            return;
        }

        _currentAppPlayQueue.SetCurrentItem(e.MediaItem.Id);

        await UpdatePreviousItemIfNeededAsync();
        await UpdateNextItemIfNeededAsync();

        var itemInQueue = _currentAppPlayQueue.GetItemWithId(e.MediaItem.Id);
        if (itemInQueue != null)
        {
            MediaItemChanged?.Invoke(this, itemInQueue);
        }
    }

    /// <summary>
    /// Acts only on items known to the app queue, and only when the media item has no URI or the
    /// track's URL is marked for update; the item is then replaced in place at its media queue
    /// index. If the fetch fails, an empty URL makes the replacement return the same item.
    /// </summary>
    private async Task UpdateMediaItemInQueueWithURI(IMediaItem item)
    {
        var hasUri = !string.IsNullOrEmpty(item.MediaUri);

        var queueItem = _currentAppPlayQueue.GetItemWithId(item.Id);
        if (queueItem != null)
        {
            if(!hasUri || queueItem.PlaybackUriNeedsUpdate)
            {
                await UpdateItemPlaybackUrlIfNeededAsync(queueItem);
                var mediaItemIndex = _mediaManager.Queue.IndexOf(item);
                _mediaManager.Queue[mediaItemIndex] = UpdateMediaItemWithMediaUri(item, queueItem.PlaybackUrl);
            }
        }
    }

    /// <summary>
    /// Resolves the app queue's next track and writes a copy carrying its URL into the media queue
    /// at NextIndex. Exceptions from that index access are caught, so callers carry on.
    /// </summary>
    private async Task UpdateNextItemIfNeededAsync()
    {
        if (_currentAppPlayQueue.HasNext)
        {
            var next = _currentAppPlayQueue.Next;
            if (next != null)
            {
                await UpdateItemPlaybackUrlIfNeededAsync(next);

                var indexToUpdate = _currentAppPlayQueue.NextIndex;
                try
                {
                    var updatedNext = UpdateMediaItemWithMediaUri(_mediaManager.Queue[indexToUpdate], next.PlaybackUrl);

                    _mediaManager.Queue[indexToUpdate] = updatedNext;

                    await Task.Delay(MediaQueueUpdateDelay);
                }
                catch (Exception)
                {
                    Unfinished.Maintenance.TODO("What should happen if this occur");
                }
            }
        }
    }

    /// <summary>
    /// Resolves the URL before building the media item, so the inserted item carries it. Example of
    /// the cap: a NextIndex of 4 with only 3 media items inserts at 3, the end of the queue.
    /// </summary>
    private async Task InsertTrackAsNextInMediaQueueAsync(TelveRoerTrackInfo track)
    {
        // In an empty queue the track goes first, as it does in the app queue.
        var indexToInsert = Math.Min(_currentAppPlayQueue.NextIndex, _mediaManager.Queue.Count);

        await UpdateItemPlaybackUrlIfNeededAsync(track);

        var mediaItem = MakeMediaItem(track);
        _mediaManager.Queue.Insert(indexToInsert, mediaItem);
    }

    /// <summary>
    /// Mirrors the next-item refresh for PrevIndex, guarded by a non-negative index check instead
    /// of a catch.
    /// </summary>
    private async Task UpdatePreviousItemIfNeededAsync()
    {
        if (_currentAppPlayQueue.HasPrevious)
        {
            var prev = _currentAppPlayQueue.Previous;
            if (prev != null)
            {
                await UpdateItemPlaybackUrlIfNeededAsync(prev);

                var indexToUpdate = _currentAppPlayQueue.PrevIndex;
                if (indexToUpdate >= 0)
                {
                    var updatedPrev = UpdateMediaItemWithMediaUri(_mediaManager.Queue[indexToUpdate], prev.PlaybackUrl);
                    _mediaManager.Queue[indexToUpdate] = updatedPrev;

                    await Task.Delay(MediaQueueUpdateDelay);
                }
            }
        }
    }

    /// <summary>
    /// Fetches a URL only when the track is marked for update or force is set. Returns true only
    /// when a new URL was stored. An empty result shows a general error notification, leaves
    /// PlaybackUrl unchanged and returns false. No caller here reads the result; each uses
    /// PlaybackUrl as it stands.
    /// </summary>
    private async Task<bool> UpdateItemPlaybackUrlIfNeededAsync(TelveRoerTrackInfo item, bool force = false)
    {
        if (item.PlaybackUriNeedsUpdate || force)
        {
            var newPlaybackUrl = await _playbackUrlRetriever.FetchUrlAsync(item);

            if (string.IsNullOrEmpty(newPlaybackUrl))
            {
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }
                _notificationManager.ShowNotification(new NotificationMessage(
                    FeatureResources.GeneralError, NotificationType.Error));
                return false;
            }

            item.PlaybackUrl = newPlaybackUrl;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Deferred: each enumeration builds new media items.
    /// </summary>
    private IEnumerable<IMediaItem> ConvertTracksToMediaItems(List<TelveRoerTrackInfo> tracks)
    {
        return tracks.Select(MakeMediaItem);
    }

    /// <summary>
    /// A track without a URL becomes a media item without a URI, filled in later by
    /// UpdateMediaItemWithMediaUri. The media item Id is the queue item id, which links the two
    /// queues; Duration is read as seconds.
    /// </summary>
    private MediaItem MakeMediaItem(TelveRoerTrackInfo trackInfo)
    {
        var mediaItem = !string.IsNullOrEmpty(trackInfo.PlaybackUrl) ?  new MediaItem(trackInfo.PlaybackUrl) : new MediaItem();

        mediaItem.DisplayTitle = trackInfo.Title;

        mediaItem.Artist = trackInfo.ArtistName;

        mediaItem.ImageUri = trackInfo.LargeImageUrl;

        mediaItem.Id = trackInfo.QueueItemId;

        mediaItem.Duration = TimeSpan.FromSeconds(trackInfo.Duration);

        return mediaItem;
    }

    /// <summary>
    /// Returns the same instance when the URI is empty. Otherwise it returns a new item with the
    /// URI plus the title, artist, image, id and duration copied over, so only those five fields
    /// survive the replacement.
    /// </summary>
    private IMediaItem UpdateMediaItemWithMediaUri(IMediaItem itemToUpdate, string mediaUri)
    {
        if (string.IsNullOrEmpty(mediaUri))
        {
            return itemToUpdate;
        }

        return new MediaItem(mediaUri)
        {
            DisplayTitle = itemToUpdate.DisplayTitle,

            Artist = itemToUpdate.Artist,

            ImageUri = itemToUpdate.ImageUri,

            Id = itemToUpdate.Id,

            Duration = itemToUpdate.Duration
        };
    }
}
