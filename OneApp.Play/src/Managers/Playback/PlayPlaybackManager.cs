/*
 * Connects a portable speaker, reached over BLE through the inherited PortableProduct, and a radio
 * service to the app's playback manager contract. Play, pause and skip commands become
 * audio-control writes to the speaker. When the latest music metadata comes from net radio, next
 * and previous instead step through the radio favourites on the radio service. Audio-control
 * changes from the speaker, radio play-state changes and music metadata messages are turned into
 * now-playing and progress emissions and audio-source events. OnLoad attaches these handlers,
 * CleanUp detaches them, and InitAsync pushes the speaker's current audio control through the same
 * handler.
 */
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Playback;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.States;
using OneApp.Logging;
using OneApp.Play.Models.Commands;
using OneApp.SharedPortableAudio.Factories;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Interfaces;
using OneApp.Utilities;
using OneApp.Utilities.Threading;
using System.Reactive.Subjects;
using ImageMedia = OneApp.Core.Models.Product.Playback.ImageInfo;

namespace OneApp.Play.Managers.Playback;

public class PlayPlaybackManager : PortableAudioProductManagerBase, IProductPlaybackManager
{
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly INetRadioClient _netRadioClient;

    /// <summary>
    /// Resolved on first use through RadioService; OnLoad, CleanUp and every radio call force it.
    /// </summary>
    private Lazy<IRadioService> _radioService;
    private IInfoCenterService _infoCenterService;

    /// <summary>
    /// Null until the first MusicMetadataMessage arrives. Its ContentSource decides whether next
    /// and previous step radio favourites, and it is the fallback metadata in
    /// OnAudioControlChanged.
    /// </summary>
    private PortableMetadata? _portableMetadata;
    /// <summary>
    /// Both subjects are seeded in the constructor, so a new subscriber gets the latest value at
    /// once instead of waiting for the next change.
    /// </summary>
    private BehaviorSubject<PlaybackNowPlayingChangedEvent> _nowPlaying;
    private BehaviorSubject<PlaybackProgessChangedEvent> _progress;

    /// <summary>
    /// Holds the messenger tokens so CleanUp can unsubscribe each one.
    /// </summary>
    private readonly IList<TinyMessageSubscriptionToken?> _subscriptions = new List<TinyMessageSubscriptionToken?>();

    public event EventHandler<AppAudioSources> AudioSourceChanged;
    public event EventHandler<PlaybackState>? PlaybackStateChanged;
    public event EventHandler<PlaybackContentMetadata> OnContentMetaDataChanged;

    private static readonly ILogger _log = LoggerFactory.CreateLogger("PlayPlaybackManager");

    public PlayPlaybackManager(ITinyMessengerHub tinyMessengerHub, Lazy<IRadioService> radioService,
        IInfoCenterService infoCenterService,
        INetRadioClient netRadioClient)
    {
        // Must be set before _progress is created, because the seed progress event wraps this
        // instance.
        PlaybackProgress = new PlaybackProgress();
        _nowPlaying = new BehaviorSubject<PlaybackNowPlayingChangedEvent>(new PlaybackNowPlayingChangedEvent(new PlaybackNowPlaying(), EmissionOrigin.Unknown));
        _progress = new BehaviorSubject<PlaybackProgessChangedEvent>(new PlaybackProgessChangedEvent(PlaybackProgress, EmissionOrigin.Unknown));

        _tinyMessengerHub = tinyMessengerHub;
        _radioService = radioService;
        _infoCenterService = infoCenterService;
        _netRadioClient = netRadioClient;

        PlaybackStateChanged?.Invoke(this, PlaybackState.Unknown);
        OnContentMetaDataChanged?.Invoke(this, new PlaybackContentMetadata());
    }

    public IObservable<PlaybackNowPlayingChangedEvent> PlaybackNowPlayingObservable => _nowPlaying;
    public IObservable<PlaybackProgessChangedEvent> PlaybackProgressObservable => _progress;

    /// <summary>
    /// Each read builds a new block from the speaker's audio-control task. The state comes from
    /// Convert(AudioControl?), so a null control gives Unknown, and the metadata is always
    /// Metadata.Empty.
    /// </summary>
    public LazyResultBlock<PlaybackNowPlaying?> PlaybackNowPlaying => LazyResultBlock<PlaybackNowPlaying>.FromTaskWithNullHandling(PortableProduct?.AudioControl?.ValueTask,
        (acResult) =>
        {
            return new PlaybackNowPlaying(string.Empty, Convert((acResult)), Metadata.Empty);
        });

    public PlaybackProgress? PlaybackProgress { get; }

    private IRadioService RadioService => _radioService.Value;

    /// <summary>
    /// Any missing link (no product, no audio control, no result or no value) yields false rather
    /// than throwing.
    /// </summary>
    private bool IsPlaying => PortableProduct?.AudioControl?.Result?.Value?.PlaybackStatus == PlaybackStatus.Playing;

    #region Commands

    public void Play()
    {
        // Goes through InvokeCommand, which does nothing when no product is attached.
        InvokeCommand(BlePlayCommand.Play);
    }

    public void Pause()
    {
        InvokeCommand(BlePlayCommand.Pause);
    }

    /// <summary>
    /// Seek to a position
    /// </summary>
    /// <param name="position">In seconds</param>
    public void Seek(int position, string? playQueueItemId)
    {
        DebugTask.ShouldNotBeCalledAsync(caller: "Seek");
    }

    public Metadata? GetMetadata()
    {
        return _portableMetadata;
    }

    public void PlayNext()
    {
        // Net radio streams are skipped through the radio favourites rather than by a Next command
        // to the speaker. When the metadata is null, the Next command is sent.
        if (_portableMetadata?.ContentSource == ContentSource.NetRadio)
        {
            GetNextRadioStation();
        }
        else
        {
            InvokeCommand(BlePlayCommand.Next);
        }
    }

    public void PlayPrevious()
    {
        if (_portableMetadata?.ContentSource == ContentSource.NetRadio)
        {
            GetPreviousRadioStation();
        }
        else
        {
            InvokeCommand(BlePlayCommand.Prev);
        }
    }

    public Task UpdatePlaybackControlsAsync()
    {
        return Task.FromResult(0);
    }

    public void PlayOrPause()
    {
        // Shares the toggle with PlayOrStop, so both act the same way.
        PlayPauseToggle();
    }

    public void PlayOrStop()
    {
        PlayPauseToggle();
    }

    public Task<PlaybackContentMetadata> GetPlaybackStateAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<PlaybackContentMetadata>(new PlaybackContentMetadata(), caller: "GetPlaybackStateAsync");
    }

    public void Stop()
    {
        // Stop sends the same pause command as Pause.
        Pause();
    }

    public void ChangeChannelUp()
    {
        DebugTask.ShouldNotBeCalledAsync(caller: "ChangeChannelUp");
    }

    public void ChangeChannelDown()
    {
        DebugTask.ShouldNotBeCalledAsync(caller: "ChangeChannelDown");
    }

    public void Wind()
    {
        DebugTask.ShouldNotBeCalledAsync(caller: "Wind");
    }

    public void Rewind()
    {
        DebugTask.ShouldNotBeCalledAsync(caller: "Rewind");
    }
    #endregion
    public Task<string?> GetSourceAsStringAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(string.Empty, caller: "GetSourceAsStringAsync");
    }

    public Task<AppAudioSources?> GetAudioSourceAsync()
    {
        Unfinished.Tango.FUTURE("We call this on portable products... Better idea, is to make a slimmer manager, and a fatter manager for fatter prodcuts");
        // Reports BluetoothLow no matter what the product is doing.
        return Task.FromResult((AppAudioSources?)new AppAudioSources()
        {
            AudioSource = AppAudioSource.BluetoothLow,
        });
    }

    public void StartFlow()
    {
        DebugTask.ShouldNotBeCalled(caller: "StartFlow");
    }

    public async Task<bool> StartNetRadioStationAsync(NetRadioInfo radioItem)
    {
        var productType = PortableAudioProductTypeFactory.GetByFoundProduct(PortableProduct);
        // The analytics message is published even when no product is attached. It names the
        // product type only while BLE is connected and carries null otherwise.
        _tinyMessengerHub.Publish(new NetRadioPortableAnalyticsMessage(PortableProduct?.IsBleConnected == true ? productType?.TypeName : null));
        // The && short-circuits, so with no product the radio is not started and false is
        // returned.
        return (PortableProduct != null) && await RadioService.PlayAsync(radioItem);
    }

    protected override void OnLoad()
    {
        // Product events are hooked only if a product is present at load time, and CleanUp unhooks
        // under the same check.
        RadioService.PlayStateChanged += MediaManager_StateChanged;
        _subscriptions.Add(_tinyMessengerHub.Subscribe<MusicMetadataMessage>(MusicMetadataChanged));

        if (PortableProduct != null)
        {
            PortableProduct.AudioControlChanged += OnAudioControlChanged;
            PortableProduct.LostConnection += Product_LostConnection;
        }
    }

    protected override void CleanUp()
    {
        RadioService.PlayStateChanged -= MediaManager_StateChanged;

        // Clearing after unsubscribing keeps a later OnLoad from leaving stale tokens next to the
        // new one.
        foreach (var value in _subscriptions)
        {
            _tinyMessengerHub.Unsubscribe(value);
        }
        _subscriptions.Clear();

        if (PortableProduct != null)
        {
            PortableProduct.LostConnection -= Product_LostConnection;
            PortableProduct.AudioControlChanged -= OnAudioControlChanged;
        }
    }

    protected override async Task InitAsync()
    {
        if (PortableProduct?.AudioControl != null)
        {
            // Only a successful result is forwarded, so subscribers get the speaker's current
            // state without waiting for a change event.
            var result = await PortableProduct.AudioControl.ValueTask;
            if (result?.IsSuccess == true)
            {
                OnAudioControlChanged(this, result.Value);
            }
        }
    }


    private void Product_LostConnection(object? sender, EventArgs e)
    {
        // A null product gives null here, not false, so nothing happens. The toggle runs only when
        // the speaker reports BLE disconnected while the radio is playing.
        if (PortableProduct?.IsBleConnected == false)
        {
            if (RadioService.IsPlaying)
            {
                // If the speaker still reports Playing, the toggle sends Pause; otherwise it stops
                // the radio service.
                PlayPauseToggle();
            }
        }
    }

    private void InvokeCommand(BlePlayCommand cmd)
    {
        if (PortableProduct != null)
        {
            // Non-blocking, so the caller returns before the speaker acknowledges the write.
            BackgroundTask.RunNonBlocking(PortableProduct.WriteAudioControlStatusAsync(ConvertBlePlayCommand(cmd)), true);
        }
    }

    private async void GetNextRadioStation()
    {
        // The cached favourites are checked first. When the metadata is null or the track is not a
        // cached favourite, nothing is fetched or played.
        var notContainRadioItems = !_netRadioClient.FavouritesRadioItems.Any(x => x.Id == _portableMetadata?.TrackId);
        if (_portableMetadata == null || notContainRadioItems)
        {
            return;
        }

        // A fresh favourites list is fetched after the cached check. If the current station is
        // missing from it, or the fetch fails, nothing plays.
        var resultBlock = await _netRadioClient.GetFavoritesAsync();
        if (resultBlock.IsSuccess)
        {
            var lst = resultBlock.Result;
            if (lst != null)
            {
                var currentRadio = lst.FirstOrDefault(x => x.Id == _portableMetadata.TrackId);
                if (currentRadio != null)
                {
                    var currentIndex = lst.IndexOf(currentRadio);
                    // Wraps to the first favourite when the current station is the last in the
                    // list, so stepping forward past the end loops round instead of stopping.
                    if (currentIndex == lst.Count - 1)
                    {
                        // Example: with three favourites and the current station at index 2 (the
                        // last), lst[0] plays next.
                        await RadioService.PlayAsync(lst[0]);
                    }
                    else
                    {
                        // Steps by position in the list, so the favourite right after the current
                        // station plays.
                        await RadioService.PlayAsync(lst[currentIndex + 1]);
                    }
                }
            }
        }
    }

    private async void GetPreviousRadioStation()
    {
        var notContainRadioItems = !_netRadioClient.FavouritesRadioItems.Any(x => x.Id == _portableMetadata?.TrackId);
        if (_portableMetadata == null || notContainRadioItems)
        {
            return;
        }

        var resultBlock = await _netRadioClient.GetFavoritesAsync();
        if (resultBlock.IsSuccess)
        {
            var lst = resultBlock.Result;
            if (lst != null)
            {
                var currentRadio = lst.FirstOrDefault(x => x.Id == _portableMetadata.TrackId);
                if (currentRadio != null)
                {
                    var currentIndex = lst.IndexOf(currentRadio);
                    // Wraps to the last favourite when the current station is first. Example: with
                    // four favourites and the current station at index 0, lst.Last() at index 3
                    // plays.
                    if (currentIndex == 0)
                    {
                        await RadioService.PlayAsync(lst.Last());
                    }
                    else
                    {
                        // Same rule as stepping forward: the position in the list is used, so
                        // the favourite right before the current station plays.
                        await RadioService.PlayAsync(lst[currentIndex - 1]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Order of checks: a playing speaker is paused first. Otherwise a playing radio service is
    /// stopped, and only when neither is playing is Play sent to the speaker.
    /// </summary>
    private void PlayPauseToggle()
    {
        if (IsPlaying)
        {
            Pause();
        }
        else
        {
            if (RadioService.IsPlaying)
            {
                RadioService.Stop();
            }
            else
            {
                Play();
            }
        }
    }

    #region Event Handlers
    private void MusicMetadataChanged(MusicMetadataMessage metadata)
    {
        // Every metadata message is treated as Playing, and progress restarts as a new
        // PlaybackProgress in the Playing state.
        _portableMetadata = Convert(metadata.Metadata);
        var nowPlaying = new PlaybackNowPlaying(string.Empty, PlaybackState.Playing, _portableMetadata);
        // Favourite status is checked against the cached favourites by matching the track id.
        var isFavourite = _netRadioClient.FavouritesRadioItems.Any(x => x.Id == _portableMetadata.TrackId);
        _nowPlaying.OnNext(new PlaybackNowPlayingChangedEvent(nowPlaying, EmissionOrigin.Unknown, false, isFavourite));
        _progress.OnNext(new PlaybackProgessChangedEvent(new PlaybackProgress(state: PlaybackState.Playing), EmissionOrigin.Unknown));
    }

    private void OnAudioControlChanged(object? sender, AudioControl e)
    {
        // Returns early when the audio control argument is null.
        if (e == null || _nowPlaying == null)
        {
            return;
        }

        // Always asks the info center for net radio metadata. A non-null, non-empty answer wins;
        // otherwise _portableMetadata is used, which may still be null.
        var iNfoMetaDataMeta = _infoCenterService.GetMetadata(Convert(e.PlaybackStatus), ContentSource.NetRadio, RadioService.IsInitialized);
        var nowPlaying = new PlaybackNowPlaying(String.Empty, Convert(e.PlaybackStatus), iNfoMetaDataMeta != null && iNfoMetaDataMeta != Metadata.Empty ? iNfoMetaDataMeta : _portableMetadata);
        _nowPlaying.OnNext(new PlaybackNowPlayingChangedEvent(nowPlaying, EmissionOrigin.Unknown));
        _progress.OnNext(new PlaybackProgessChangedEvent(new PlaybackProgress(state: Convert(e.PlaybackStatus)), EmissionOrigin.Unknown));

        var audioSources = new AppAudioSources
        {
            AudioSource = Convert(e.AudioSource),
            SecondaryAudioSource = Convert(e.SecondaryAudioSource),
        };

        // Raised after both subjects have emitted, so listeners to this event see updated
        // now-playing and progress values.
        AudioSourceChanged?.Invoke(this, audioSources);
    }

    private void MediaManager_StateChanged(object? sender, PlayStateChangedEventArgs e)
    {
        // Radio state changes update the state event and progress only; now-playing is left as it
        // was.
        PlaybackStateChanged?.Invoke(this, Convert(e.State));
        _progress.OnNext(new PlaybackProgessChangedEvent(new PlaybackProgress(state: Convert(e.State)), EmissionOrigin.Unknown));
    }

    #endregion
    #region Conversion Helpers


    private PortableMetadata Convert(MusicMetadata data)
    {
        // Always builds one image entry from ImageUrl, even when that URL is null.
        ImageList imageList = new ImageList
        {
            new ImageMedia { Url = data.ImageUrl }
        };

        return new PortableMetadata(null, data.Id, data.Type, data.Title, data.Duration, data.Artist, data.Album, imageList);
    }

    private NetRadioInfo Convert(PortableMetadata data)
    {
        // Exposes the image under the single size key "256x256".
        return new NetRadioInfo
        {
            Id = data.TrackId,
            Title = data.Name,
            ImageDictionary = new Dictionary<string, string>() { { "256x256", data.ImageUrl } }
        };
    }

    private AppAudioSource Convert(AudioSource audioSource)
    {
        // Bluetooth maps to BluetoothLow; any value not listed becomes Unknown.
        return audioSource switch
        {
            AudioSource.LocalSpeaker => AppAudioSource.LocalSpeaker,
            AudioSource.Bluetooth => AppAudioSource.BluetoothLow,
            AudioSource.ExternalAmplifier => AppAudioSource.ExternalAmplifier,
            _ => AppAudioSource.Unknown
        };
    }

    private PlaybackCommand ConvertBlePlayCommand(BlePlayCommand command)
    {
        // Any unlisted command falls back to Pause, so an unmapped command never starts playback.
        return command switch
        {
            BlePlayCommand.Next => PlaybackCommand.Next,
            BlePlayCommand.Pause => PlaybackCommand.Pause,
            BlePlayCommand.Play => PlaybackCommand.Play,
            BlePlayCommand.Prev => PlaybackCommand.Prev,
            _ => PlaybackCommand.Pause
        };
    }

    /// <summary>
    /// Convert to PlaybackState
    /// </summary>
    /// <param name="audioControl"></param>
    /// <returns></returns>
    private PlaybackState Convert(AudioControl? audioControl)
    {
        // A null control gives Unknown without the warning the status overload logs.
        if (audioControl == null)
        {
            return PlaybackState.Unknown;
        }

        return Convert(audioControl.PlaybackStatus);
    }

    private PlaybackState Convert(PlaybackStatus status)
    {
        var result = status switch
        {
            PlaybackStatus.Playing => PlaybackState.Playing,
            PlaybackStatus.Paused => PlaybackState.Paused,
            PlaybackStatus.Stopped => PlaybackState.Stopped,
            _ => PlaybackState.Unknown
        };

        // A warning is logged for every status that has no mapping; the Unknown result is still
        // returned.
        if (result == PlaybackState.Unknown)
        {
            _log.Warn($"Unmapped status: {status.ToString()}");
        }

        return result;
    }

    //Convert from Radioservice state to ProductPlaybackManager
    private PlaybackState Convert(MediaPlayerState playerState)
    {
        // Uses the same three-state mapping as the status overload, here for the radio service's
        // player states.
        var result = playerState switch
        {
            MediaPlayerState.Playing => PlaybackState.Playing,
            MediaPlayerState.Paused => PlaybackState.Paused,
            MediaPlayerState.Stopped => PlaybackState.Stopped,
            _ => PlaybackState.Unknown
        };

        if (result == PlaybackState.Unknown)
        {
            _log.Warn($"Unmapped status: {playerState.ToString()}");
        }

        return result;
    }

    #endregion
}
