/*
 * Connects a Mozart product's playback and play-queue APIs to the INewProductPlaybackManager
 * interface. Commands go to the product fire-and-forget, and no method publishes their results.
 * Observed state comes back only through notification handlers attached in the constructor, which
 * push into BehaviorSubjects that callers subscribe to. Play-queue loading pages through the queue
 * 20 items at a time and publishes the full list at once. Repeat/shuffle toggles update their
 * subject only after the API reports success. Dispose detaches the handlers and must be called to
 * stop the subjects receiving updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Audio;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Playback;
using OneApp.Core.Models.Product.Source;
using OneApp.Logging;
using OneApp.Mozart.Api;
using OneApp.Mozart.Models;
using OneApp.Mozart.Notifications;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.Mozart.Managers;

internal class MozartNewProductPlaybackManager : INewProductPlaybackManager
{
    /// <summary>
    /// Milliseconds within which a repeated queue-changed notification is normally ignored by
    /// OnGenericEvent, measured from the first event of a burst.
    /// </summary>
    private const long CooldownDuration = 2000;
    private readonly ILogger _log;
    private readonly MozartPlaybackApi _playbackApi;
    private readonly IMozartNotificationHandler _notificationHandler;
    private readonly MozartApi _mozartApi;
    /// <summary>
    /// Seeded in the constructor with a Source built from the product info, so subscribers get a
    /// value before any source notification arrives.
    /// </summary>
    private readonly BehaviorSubject<Source> _sourceBehavior;
    private readonly BehaviorSubject<PlaybackState> _playbackStateBehavior = new(PlaybackState.Unknown);
    private readonly BehaviorSubject<PlayerTrackMetadata> _playbackNowPlayingBehavior = new(null);
    /// <summary>
    /// Last content metadata that was published, used by OnContentMetadata and MetadataChanged to
    /// skip notifications that repeat the current track.
    /// </summary>
    private MozartPlaybackContentMetadata _lastContentMetadata;
    private readonly BehaviorSubject<int> _playbackProgressBehavior = new(0);
    /// <summary>
    /// Stays null until the queue has been loaded once; OnGenericEvent relies on null meaning
    /// "never loaded" as distinct from an empty list.
    /// </summary>
    private readonly BehaviorSubject<List<PlayerTrackMetadata>> _queueBehavior = new(null);
    /// <summary>
    /// Defaults to (false, false) until GetPlayQueueStateAsync or a successful toggle replaces it;
    /// the toggles read this cached pair.
    /// </summary>
    private readonly BehaviorSubject<(bool repeat, bool shuffle)> _queueStateBehavior = new((false, false));
    /// <summary>
    /// Unix milliseconds of the queue-changed event that opened the current cooldown window; zero
    /// means no window has been opened yet.
    /// </summary>
    private long _lastEventTimestamp = 0;

    public MozartNewProductPlaybackManager(ProductInfo productInfo, MozartApi mozartApi,
        IMozartNotificationHandler notificationHandler)
    {
        // Logger name combines the type name with the product's log name, so output from several
        // products can be told apart.
        _log = LoggerFactory.CreateLogger($"{nameof(MozartPlaybackManager)}_{mozartApi.ProductInfo?.LogName}");
        _mozartApi = mozartApi;
        _playbackApi = mozartApi.PlaybackApi;
        _notificationHandler = notificationHandler;
        // Source subject is assigned before handlers are attached, so a notification raised during
        // attachment already finds it.
        _sourceBehavior = new BehaviorSubject<Source>(new Source(productInfo));
        AttachEventHandlers();
    }

    public BehaviorSubject<Source> SourceBehavior => _sourceBehavior;
    public BehaviorSubject<PlaybackState> PlaybackStateBehavior => _playbackStateBehavior;

    public BehaviorSubject<PlayerTrackMetadata> PlaybackMetadataBehavior => _playbackNowPlayingBehavior;

    public BehaviorSubject<int> PlaybackProgressBehavior => _playbackProgressBehavior;

    public BehaviorSubject<List<PlayerTrackMetadata>> QueueBehavior => _queueBehavior;

    public BehaviorSubject<(bool, bool)> QueueStateBehavior => _queueStateBehavior;

    /// <summary>
    /// Buffering counts as playing, so PlayOrPause and PlayOrStop send Pause or Stop while a stream
    /// is still loading.
    /// </summary>
    private bool IsPlaying
    {
        get
        {
            var state = PlaybackStateBehavior.Value;
            return state is PlaybackState.Playing or PlaybackState.Buffering;
        }
    }

    /// <summary>
    /// Channel changes, rewind and wind are not supported here and only route to the debug helper
    /// without sending any command.
    /// </summary>
    public void ChangeChannelDown()
    {
        DebugTask.ShouldNotBeCalledAsync();
    }

    public void ChangeChannelUp()
    {
        DebugTask.ShouldNotBeCalledAsync();
    }

    public void Dispose()
    {
        DetachEventHandlers();
    }

    public void Pause()
    {
        InvokeCommand(MozartCommand.Pause);
    }

    public void Play()
    {
        InvokeCommand(MozartCommand.Play);
    }

    public void PlayNext()
    {
        InvokeCommand(MozartCommand.Skip);
    }

    /// <summary>
    /// Decides from the last published playback state, so a stale state can send Play when the
    /// product is actually playing.
    /// </summary>
    public void PlayOrPause()
    {
        if (IsPlaying)
        {
            Pause();
            return;
        }

        Play();
    }

    public void PlayOrStop()
    {
        if (IsPlaying)
        {
            InvokeCommand(MozartCommand.Stop);
            return;
        }

        Play();
    }

    public void PlayPrevious()
    {
        InvokeCommand(MozartCommand.Prev);
    }

    public void Rewind()
    {
        DebugTask.ShouldNotBeCalledAsync();
    }

    public void Seek(int position, string playQueueItemId)
    {
        _playbackApi.SetPosition(position);
    }

    public void StartFlow()
    {
        _playbackApi.StartFlow();
    }

    public async Task<bool> StartNetRadioStationAsync(NetRadioInfo radioItem)
    {
        // Only the API's success flag is returned; no subject is touched, and the resulting state
        // arrives through the notification handlers.
        var result = await _playbackApi.PlayRadio(radioItem.Id);
        return result.IsSuccessful;
    }

    public void Stop()
    {
        // Now-playing is cleared before the command is sent, so observers see no track at once,
        // whether or not the Stop command later succeeds.
        PlaybackMetadataBehavior.OnNext(null);
        InvokeCommand(MozartCommand.Stop);
    }

    public void Wind()
    {
        DebugTask.ShouldNotBeCalledAsync();
    }

    public void PlayTrack(string playQueueItemId)
    {
        // A null item id is ignored and sends nothing.
        if (playQueueItemId != null)
            _mozartApi.PlayQueueApi.PlayFromItem(playQueueItemId);
    }

    /// <summary>
    /// Pages through the queue using the last item's PlayQueueItemId as the cursor, starting from
    /// an empty id. Example: 45 items come back as chunks of 20, 20 and 5, and the short third
    /// chunk ends the loop. With exactly 40 items, the third call returns nothing, the cursor
    /// becomes empty and the loop stops. A failed chunk comes back empty, so it also ends paging
    /// and only the items loaded so far are published.
    /// </summary>
    public async Task GetPlayQueueItemsAsync()
    {
        var queueItems = new List<PlayerTrackMetadata>();
        var moreToBeLoaded = true;
        var idPointer = string.Empty;
        while (moreToBeLoaded)
        {
            var nextChunk = await LoadPlayQueueChunkAsync(idPointer);
            queueItems.AddRange(nextChunk);
            var lastItemInList = nextChunk.LastOrDefault();
            idPointer = lastItemInList?.PlayQueueItemId ?? string.Empty;
            // The 20 here must match the default chunk size in LoadPlayQueueChunkAsync, or paging
            // stops after the first chunk.
            if (string.IsNullOrEmpty(idPointer) || nextChunk == null || nextChunk.Count < 20)
            {
                moreToBeLoaded = false;
            }
        }

        QueueBehavior.OnNext(queueItems.Cast<PlayerTrackMetadata>().ToList());
    }

    public async Task ToggleRepeat()
    {
        // Both settings are sent together, with the untouched one taken from the cached pair, so a
        // stale cache can overwrite the product's shuffle setting.
        var (repeat, shuffle) = _queueStateBehavior.Value;

        // Any repeat mode other than None is cached as true, so toggling from such a mode sends
        // repeat false.
        var result = await _mozartApi.PlayQueueApi.SetQueueSettingsAsync(shuffle: shuffle, repeat: !repeat);
        if (result.IsSuccessful)
            _queueStateBehavior.OnNext((!repeat, shuffle));
    }

    public async Task ToggleShuffleAsync()
    {
        var (repeat, shuffle) = _queueStateBehavior.Value;
        var result = await _mozartApi.PlayQueueApi.SetQueueSettingsAsync(shuffle: !shuffle, repeat: repeat);
        if (result.IsSuccessful)
            _queueStateBehavior.OnNext((repeat, !shuffle));
    }

    public async Task GetPlayQueueStateAsync()
    {
        var result = await _mozartApi.PlayQueueApi.GetQueueSettingsAsync();
        // On failure the cached pair is left as it was.
        if (result.IsSuccessful)
            _queueStateBehavior.OnNext((result.Result.Repeat != MozartPlayQueueSettingsRepeat.None,
                result.Result.Shuffle));
    }

    public async Task MoveTrackAsync(string trackId, int fromPosition, int toPosition)
    {
        await _mozartApi.PlayQueueApi.MoveTrack(trackId, toPosition);
    }

    /// <summary>
    /// Every handler attached here has a matching removal in DetachEventHandlers; add new ones to
    /// both lists.
    /// </summary>
    private void AttachEventHandlers()
    {
        _notificationHandler.OnProductState += OnProductState;
        _notificationHandler.OnContentMetadata += OnContentMetadata;
        _notificationHandler.OnPlaybackState += OnPlaybackState;
        _notificationHandler.OnProgress += OnProgress;
        _notificationHandler.OnSource += OnSource;
        _notificationHandler.OnGenericNotificationEvent += OnGenericEvent;
        _notificationHandler.OnClassicsAdapterContentChanged += OnClassicsAdapterContentChanged;
    }

    private void DetachEventHandlers()
    {
        _notificationHandler.OnProductState -= OnProductState;
        _notificationHandler.OnContentMetadata -= OnContentMetadata;
        _notificationHandler.OnPlaybackState -= OnPlaybackState;
        _notificationHandler.OnProgress -= OnProgress;
        _notificationHandler.OnSource -= OnSource;
        _notificationHandler.OnGenericNotificationEvent -= OnGenericEvent;
        _notificationHandler.OnClassicsAdapterContentChanged -= OnClassicsAdapterContentChanged;
    }

    private void OnProductState(object sender, NotificationEventArgs<MozartProductState> e)
    {
        // A product state without playback data is ignored. When it does carry playback data, the
        // state and now-playing are overwritten together, and progress too when it is present.
        if (e?.Notification?.Playback == null) return;
        // A missing or unrecognised rendering state is published as Unknown by Convert.
        PlaybackStateBehavior.OnNext(Convert(e.Notification.Playback.State));
        if (e.Notification.Playback.Progress != null)
            PlaybackProgressBehavior.OnNext(e.Notification.Playback.Progress.Progress);
        PlaybackMetadataBehavior.OnNext(e.Notification.Playback.Metadata == null
            ? null
            : GetMetaData(e.Notification.Playback.Metadata));
    }

    private void OnContentMetadata(object sender, NotificationEventArgs<MozartPlaybackContentMetadata> e)
    {
        var contentMetadata = e.Notification;
        // A net-radio update with neither organization nor title is dropped so it cannot blank the
        // station currently shown. ConvertToSourceType maps a null source to Unknown, so null
        // metadata passes this check safely.
        if (ConvertToSourceType(contentMetadata?.Source) == SourceType.NetRadio &&
            string.IsNullOrEmpty(contentMetadata.Organization) && string.IsNullOrEmpty(contentMetadata.Title))
            return;
        // Publishes when nothing has been stored yet or the track has changed. MetadataChanged
        // returns false for null, so null metadata clears now-playing only before anything has
        // been stored, and it never replaces the stored value.
        if (_lastContentMetadata is null || MetadataChanged(contentMetadata))
        {
            if (contentMetadata is null)
            {
                _playbackNowPlayingBehavior.OnNext(null);
                return;
            }

            var metadata = GetMetaData(contentMetadata);
            _playbackNowPlayingBehavior.OnNext(metadata);
            // Stored only after publishing, so the next comparison is made against what observers
            // last saw.
            _lastContentMetadata = contentMetadata;
        }
    }

    private void OnPlaybackState(object sender, NotificationEventArgs<MozartRenderingState> e)
    {
        if (e?.Notification is null) return;
        PlaybackStateBehavior.OnNext(Convert(e.Notification));
    }

    private void OnProgress(object sender, NotificationEventArgs<MozartPlaybackProgress> e)
    {
        if (e?.Notification is null) return;
        PlaybackProgressBehavior.OnNext(e.Notification.Progress);
    }

    private void OnSource(object sender, NotificationEventArgs<MozartSource> e)
    {
        // No null check is made here; ConvertToSource reads the notification's Type directly.
        var source = ConvertToSource(e.Notification);
        _sourceBehavior.OnNext(source);
    }

    /// <summary>
    /// Only queue-changed notifications are handled; reloading the queue can itself raise one, and
    /// the cooldown keeps that from causing endless reloads.
    /// </summary>
    private async void OnGenericEvent(object sender, NotificationEventArgs<MozartWebsocketNotificationTagValue> e)
    {
        if (e.Notification == MozartWebsocketNotificationTagValue.QueueHasBeenChanged)
        {
            // we need a check to alleviate the notification which gets produced by loading playqueue 
            var millisecondsSinceEpoch = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeMilliseconds();

            // Inside the window with a loaded queue, an empty queue and every source but Deezer or
            // Tidal are skipped. The timestamp is not renewed here. Example: an event at 10000
            // opens the window. One at 11500 with five queued Spotify items is ignored, while a
            // Tidal one reloads. One at 12500 falls outside the window, reopens it and reloads. If
            // the queue was never loaded, the else branch always runs.
            if (_lastEventTimestamp > millisecondsSinceEpoch - CooldownDuration &&
                _queueBehavior.Value?.Count >= 0)
            {
                if (_queueBehavior.Value.Count == 0) return;
                var sourceType = _sourceBehavior?.Value?.SourceType;
                if (!(sourceType == SourceType.Deezer || sourceType == SourceType.Tidal))
                    return;
            }
            else
            {
                _lastEventTimestamp = millisecondsSinceEpoch;
            }

            await GetPlayQueueItemsAsync();
        }
    }

    private void OnClassicsAdapterContentChanged(object sender, NotificationEventArgs<MozartContentItem> e)
    {
        Unfinished.ClassicsAdapter.TODO("Remove if not needed");
        _log.Info(e.Notification.ContentUri);
    }

    private async Task<List<PlayerTrackMetadata>> LoadPlayQueueChunkAsync(string id, int? amount = 20)
    {
        try
        {
            var result = await _mozartApi.PlayQueueApi.GetPlayQueue(id, amount, true);
            if (!result.IsSuccessful)
            {
                _log.Warn($"Issue loading play queue items {result.ResponseError}");
                return new List<PlayerTrackMetadata>();
            }

            // Cover URLs are chosen by the first art entry whose Size contains the word, a
            // substring match. Every queue item is marked removable.
            return (from x in result.Result.Items
                    select new PlayerTrackMetadata
                    {
                        Id = x.Id.ToString(),
                        TrackName = x.Title,
                        ArtistName = x.ArtistName,
                        CoverSmallImageUrl = x.Art?.FirstOrDefault(t => t.Size.Contains("small"))?.Url ?? string.Empty,
                        CoverImageUrl = x.Art?.FirstOrDefault(t => t.Size.Contains("medium"))?.Url ?? string.Empty,
                        CoverLargeImageUrl = x.Art?.FirstOrDefault(t => t.Size.Contains("large"))?.Url ?? string.Empty,
                        PlayQueueItemId = x.QueueId.ToString(),
                        CanBeRemovedFromQueue = true
                    })
                .ToList();
        }
        catch (Exception e)
        {
            _log.Warn($"play queue exception {e}");
            return new List<PlayerTrackMetadata>();
        }
    }

    private void InvokeCommand(MozartCommand cmd)
    {
        // The command runs without being awaited; a failure is only logged with the command name,
        // and the caller never learns the outcome.
        BackgroundTask.RunNonBlocking(_playbackApi.InvokeCommand(cmd), e => _log.Warn("Error invoking command " + cmd));
    }

    private PlaybackState Convert(MozartRenderingState renderingState)
    {
        // A null rendering state or an unlisted value maps to Unknown.
        return renderingState?.Value switch
        {
            MozartRenderingStateValue.Started => PlaybackState.Playing,
            MozartRenderingStateValue.Paused => PlaybackState.Paused,
            MozartRenderingStateValue.Stopped => PlaybackState.Stopped,
            MozartRenderingStateValue.Buffering => PlaybackState.Buffering,
            _ => PlaybackState.Unknown
        };
    }

    /// <summary>
    /// Builds the now-playing model. SetImageUrls then fills or overwrites the cover fields
    /// according to the source.
    /// </summary>
    private PlayerTrackMetadata GetMetaData(MozartPlaybackContentMetadata mozartPlaybackMetadata)
    {
        var queueId = mozartPlaybackMetadata.QueueId;
        // When the title is empty the organization is used as the track name, as for radio
        // stations. A missing duration becomes 0, and a missing explicit flag becomes false.
        var metadata = new PlayerTrackMetadata
        {
            Id = mozartPlaybackMetadata.SourceInternalId,
            TrackName = string.IsNullOrEmpty(mozartPlaybackMetadata.Title)
                ? mozartPlaybackMetadata.Organization
                : mozartPlaybackMetadata.Title,
            ArtistName = mozartPlaybackMetadata.ArtistName,
            Duration = mozartPlaybackMetadata.TotalDurationSeconds ?? 0,
            Organization = mozartPlaybackMetadata.Organization,
            // OK, this is a workaround, either we check for PlayQueueItemId or for QueueId to determine whether the current song is in the play queue.
            // As long as this is the case, the player updates correctly. As soon as a previous track is played, queueId comes in empty, but PlayQueueItemId remains the same.
            PlayQueueItemId = mozartPlaybackMetadata.QueueId != System.Guid.Empty
                ? mozartPlaybackMetadata.QueueId.ToString()
                : string.Empty,
            QueueId = queueId != System.Guid.Empty && queueId != null ? queueId.ToString() : null,
            BestAudioQualityTag = TrackQuality.GetBestAudioQualityFromTags(mozartPlaybackMetadata.Tags?.ToList()),
            BitDepth = mozartPlaybackMetadata.Bitdepth.ToString(),
            SampleRate = mozartPlaybackMetadata.Samplerate.ToString(),
            IsExplicit = mozartPlaybackMetadata.IsExplicit ?? false,
            Encoding = mozartPlaybackMetadata.Encoding.ToString(),
            TrackNumber = mozartPlaybackMetadata.Track != 255 ? mozartPlaybackMetadata.Track ?? 1 : 1
        };

        SetImageUrls(metadata, mozartPlaybackMetadata);

        return metadata;
    }

    /// <summary>
    /// The id must match for the track to count as unchanged. Title, art, URI and source-internal
    /// id count as changed only when the stored value is non-null and differs. A stored null title
    /// followed by "B" therefore does not trigger an update on its own.
    /// </summary>
    private bool MetadataChanged(MozartPlaybackContentMetadata contentMetadata)
    {
        if (contentMetadata == null) return false;
        return _lastContentMetadata?.Id.Equals(contentMetadata.Id) != true ||
               _lastContentMetadata?.Title?.Equals(contentMetadata.Title) == false ||
               _lastContentMetadata?.Art?.Equals(contentMetadata.Art) == false ||
               _lastContentMetadata?.Uri?.Equals(contentMetadata?.Uri) == false ||
               _lastContentMetadata?.SourceInternalId?.Equals(contentMetadata?.SourceInternalId) == false;
    }

    /// <summary>
    /// Any exception is logged, and the metadata keeps whatever URLs were already assigned.
    /// </summary>
    private void SetImageUrls(PlayerTrackMetadata playbackMetadata, MozartPlaybackContentMetadata mozartMetadata)
    {
        try
        {
            // For net radio, art entries are matched by exact Key. The large cover prefers
            // 1024x1024 and falls back to 512x512. The medium cover uses 256x256, and 128x128
            // fills both the small cover and the radio image. Sizes that are not found leave their
            // fields as they were.
            if (mozartMetadata?.Source?.Contains("netRadio", StringComparison.InvariantCultureIgnoreCase) is true ||
                mozartMetadata?.Source?.Contains("netradio", StringComparison.InvariantCultureIgnoreCase) is true)
            {
                var urlNetRadioArtLarge = mozartMetadata.Art
                    ?.FirstOrDefault(x => x.Key?.Equals("1024x1024") is true)
                    ?.Url;
                if (urlNetRadioArtLarge is not null)
                {
                    playbackMetadata.CoverLargeImageUrl = urlNetRadioArtLarge.ConvertToHttps();
                }
                else
                {
                    var urlNetRadioArtLargeMedium = mozartMetadata.Art
                        ?.FirstOrDefault(x => x.Key?.Equals("512x512") is true)
                        ?.Url;
                    if (urlNetRadioArtLargeMedium is not null)
                    {
                        playbackMetadata.CoverLargeImageUrl = urlNetRadioArtLargeMedium.ConvertToHttps();
                    }
                }

                var urlNetRadioMedium = mozartMetadata.Art
                    ?.FirstOrDefault(x => x.Key?.Equals("256x256") is true)
                    ?.Url;
                if (urlNetRadioMedium is not null)
                {
                    playbackMetadata.CoverImageUrl = urlNetRadioMedium.ConvertToHttps();
                }

                var urlNetRadioSmall = mozartMetadata.Art
                    ?.FirstOrDefault(x => x.Key?.Equals("128x128") is true)
                    ?.Url;

                if (urlNetRadioSmall is not null)
                {
                    playbackMetadata.RadioImageUrl = playbackMetadata.CoverSmallImageUrl =
                        urlNetRadioSmall.ConvertToHttps();
                }
            }
            else if (mozartMetadata?.Source?.Contains("deezer", StringComparison.InvariantCultureIgnoreCase) is true ||
                     mozartMetadata?.Source?.Contains("tidal", StringComparison.InvariantCultureIgnoreCase) is true)
            {
                // For Deezer and Tidal, entries are matched by exact Size rather than the
                // substring match used for queue items.
                var urlTidalLarge = mozartMetadata.Art
                    ?.FirstOrDefault(x => x.Size?.Equals("large") is true)
                    ?.Url;
                if (urlTidalLarge is not null) playbackMetadata.CoverLargeImageUrl = urlTidalLarge.ConvertToHttps();

                var urlTidalMedium = mozartMetadata.Art
                    ?.FirstOrDefault(x => x.Size?.Equals("medium") is true)
                    ?.Url;
                if (urlTidalMedium is not null) playbackMetadata.CoverImageUrl = urlTidalMedium.ConvertToHttps();

                var urlTidalSmall = mozartMetadata.Art
                    ?.FirstOrDefault(x => x.Size?.Equals("small") is true)
                    ?.Url;
                if (urlTidalSmall is not null)
                {
                    playbackMetadata.CoverSmallImageUrl = urlTidalSmall.ConvertToHttps();
                    playbackMetadata.RadioImageUrl = urlTidalSmall.ConvertToHttps();
                }
            }
            else if (mozartMetadata?.Source?.Contains("dlna", StringComparison.InvariantCultureIgnoreCase) is true)
            {
                // The DLNA URL is used as given without https conversion, and becomes empty when
                // there is no art.
                playbackMetadata.CoverImageUrl =
                    mozartMetadata.Art?.FirstOrDefault()?.Url ?? string.Empty;
            }
            else if (mozartMetadata?.Source?.Contains("classicsAdapter") == true)
            {
                playbackMetadata.CoverImageUrl = "cd_cover_art";
            }
            else
            {
                // Any other source takes the first art entry's URL, converted to https.
                var url = mozartMetadata?.Art?.FirstOrDefault()?.Url;
                playbackMetadata.CoverImageUrl = url.ConvertToHttps();
            }
        }
        catch (Exception e)
        {
            _log.Warn($"Unable to retrieve image artwork {e}");
        }
    }

    /// <summary>
    /// Only "deezer" and "dlna" are recognised; every other string, including null, maps to Local.
    /// </summary>
    private ContentSource ConvertSource(string source)
    {
        return source switch
        {
            "deezer" => ContentSource.Deezer,
            "dlna" => ContentSource.Dlna,
            _ => ContentSource.Local
        };
    }

    private Source ConvertToSource(MozartSource mozartSource)
    {
        // The friendly name and JabberId come from the product info, and the source's Type must be
        // set because its value is read directly.
        return new MozartAudioSource(_mozartApi.ProductInfo, mozartSource.Id, mozartSource.Name,
            _mozartApi.ProductInfo?.FriendlyName, _mozartApi.ProductInfo?.JabberId,
            ConvertToSourceType(mozartSource.Type!.Value), mozartSource.IsEnabled, false);
    }

    private SourceType ConvertToSourceType(string mozartSourceString)
    {
        // Matching is exact and case-sensitive. Null or unlisted strings become Unknown, and
        // "tidalConnect" maps separately from "tidal".
        return mozartSourceString switch
        {
            "airPlay" => SourceType.AirPlay,
            "bluetooth" => SourceType.BluetoothIn,
            "chromeCast" => SourceType.Chromecast,
            "lineIn" => SourceType.LineIn,
            "spotify" => SourceType.Spotify,
            "netRadio" => SourceType.NetRadio,
            "wpl" => SourceType.WebPlaylist,
            "pl" => SourceType.PlayList,
            "uriStreamer" => SourceType.UriStreamer,
            "generator" => SourceType.Generator,
            "dlna" => SourceType.Dlna,
            "spdif" => SourceType.SpdifIn,
            "deezer" => SourceType.Deezer,
            "qplay" => SourceType.QPlay,
            "tv" => SourceType.TvIn,
            "local" => SourceType.Local,
            "tidalConnect" => SourceType.TidalConnect,
            "usbIn" => SourceType.UsbIn,
            "tidal" => SourceType.Tidal,
            "classicsAdapter" => SourceType.ClassicsAdapter,
            "unknown" => SourceType.Unknown,
            _ => SourceType.Unknown
        };
    }
}
