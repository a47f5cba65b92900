/*
 * Connects a portable speaker's audio-control API and the app's net-radio service to the app's
 * playback interface. Play, Pause and similar transport commands are written to the speaker in the
 * background. Next and Previous are the exception: while the current metadata comes from net
 * radio, they step through the radio favourites and play through the radio service instead. OnLoad
 * wires up three inputs, which CleanUp removes: speaker audio-control changes, radio play-state
 * changes and music-metadata messages on the messenger hub. Each input pushes into the now-playing
 * or progress subjects, and audio-control changes also raise AudioSourceChanged. _portableMetadata
 * is set only by metadata messages and is shared by radio stepping, the favourite flag and the
 * fallback metadata.
 */
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Interfaces;
using OneApp.Utilities;
using OneApp.Utilities.Threading;
using LazyResultBlock = OneApp.Core.Models.Lazy.LazyResultBlock<OneApp.Core.Models.Product.Playback.PlaybackNowPlaying>;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace OneApp.Syrotec.Managers.Playback;

public class SyrotecPlaybackManager : PortableAudioProductManagerBase, IProductPlaybackManager
{
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly INetRadioClient _netRadioClient;
    /// <summary>
    /// Last metadata converted from a MusicMetadataMessage, null until one arrives. It decides
    /// whether Next and Previous step favourites, supplies the track id used to find the current
    /// favourite, and fills now-playing when the info center returns nothing useful.
    /// </summary>
    private PortableMetadata? _portableMetadata;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecPlaybackManager));
    /// <summary>
    /// Lazy, so the radio service is only created on first access through RadioService, at the
    /// latest in OnLoad.
    /// </summary>
    private Lazy<IRadioService> _radioService;
    private IInfoCenterService _infoCenterService;
    /// <summary>
    /// Hub tokens gathered in OnLoad so that CleanUp can unsubscribe each one and clear the list,
    /// letting a later OnLoad start from an empty list.
    /// </summary>
    private readonly IList<TinyMessageSubscriptionToken> _subscriptions = new List<TinyMessageSubscriptionToken>();

    /// <summary>
    /// As BehaviorSubjects, both streams replay their latest value to new subscribers, so a
    /// subscriber gets this empty seed event at once until the first real update replaces it.
    /// </summary>
    private BehaviorSubject<PlaybackNowPlayingChangedEvent> _nowPlaying = new(new PlaybackNowPlayingChangedEvent(new PlaybackNowPlaying(), EmissionOrigin.Authoritative, false, true));
    private BehaviorSubject<PlaybackProgessChangedEvent> _progress = new(new PlaybackProgessChangedEvent(new PlaybackProgress(), EmissionOrigin.Authoritative));
    public event EventHandler<AppAudioSources>? AudioSourceChanged;
    public event EventHandler<Core.Models.Playback.PlaybackState>? PlaybackStateChanged;
    public event EventHandler<PlaybackContentMetadata>? OnContentMetaDataChanged;

    public IObservable<PlaybackNowPlayingChangedEvent>? PlaybackNowPlayingObservable => _nowPlaying;

    public IObservable<PlaybackProgessChangedEvent>? PlaybackProgressObservable => _progress;

    /// <summary>
    /// Built from the product's audio-control task: the state comes from Convert(AudioControl),
    /// which yields Unknown for a null control, and the metadata is always empty.
    /// </summary>
    public LazyResultBlock PlaybackNowPlaying => LazyResultBlock.FromTaskWithNullHandling(BaldwinProduct?.AudioControl?.ValueTask, acResult => new PlaybackNowPlaying(string.Empty, Convert(acResult), Metadata.Empty));

    public PlaybackProgress PlaybackProgress => new();

    /// <summary>
    /// Null when the base product is not a SyrotecPortableAudioProduct; every speaker command and
    /// speaker subscription below is then skipped.
    /// </summary>
    private SyrotecPortableAudioProduct? BaldwinProduct => PortableProduct as SyrotecPortableAudioProduct;

    private IRadioService RadioService => _radioService.Value;

    public SyrotecPlaybackManager(ITinyMessengerHub tinyMessengerHub, Lazy<IRadioService> radioService, IInfoCenterService infoCenterService, INetRadioClient netRadioClient) : base()
    {
        _radioService = radioService;
        _infoCenterService = infoCenterService;
        _tinyMessengerHub = tinyMessengerHub;
        _netRadioClient = netRadioClient;

        PlaybackStateChanged?.Invoke(this, Core.Models.Playback.PlaybackState.Unknown);

        OnContentMetaDataChanged?.Invoke(this, new());
    }

    /// <summary>
    /// True only when the speaker's last known audio-control result reports Play; a null anywhere
    /// along the chain gives false.
    /// </summary>
    private bool IsPlaying => BaldwinProduct?.AudioControl?.Result?.Value?.PlaybackStatus == PlaybackStatus.Play;

    public void Pause() => InvokeCommand(PlaybackCommand.Pause);

    public void Play() => InvokeCommand(PlaybackCommand.Play);

    public Task<PlaybackContentMetadata> GetPlaybackStateAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<PlaybackContentMetadata>(new PlaybackContentMetadata());
    }

    /// <summary>
    /// Only net-radio metadata switches to favourite stepping; null metadata or any other source
    /// sends the speaker's Next command.
    /// </summary>
    public void PlayNext()
    {
        if (_portableMetadata?.ContentSource == Core.Models.Content.ContentSource.NetRadio)
        {
            GetNextRadioStation();
            return;
        }

        InvokeCommand(PlaybackCommand.Next);
    }

    public void PlayPrevious()
    {
        if (_portableMetadata?.ContentSource == Core.Models.Content.ContentSource.NetRadio)
        {
            GetPreviousRadioStation();
            return;
        }

        InvokeCommand(PlaybackCommand.Previous);
    }

    public Metadata GetMetadata()
    {
        return _portableMetadata;
    }

    /// <summary>
    /// PlayOrPause and PlayOrStop share the same toggle, so PlayOrStop never issues a distinct
    /// stop.
    /// </summary>
    public void PlayOrPause()
    {
        PlayPauseToggle();
    }

    public void PlayOrStop()
    {
        PlayPauseToggle();
    }

    /// <summary>
    /// Mapped onto the speaker's Pause command; the speaker is sent no separate stop.
    /// </summary>
    public void Stop()
    {
        Pause();
    }

    /// <summary>
    /// Subscribes to lost-connection, radio play-state, metadata messages and audio-control
    /// changes; CleanUp detaches the same four, so any handler added here needs a matching removal
    /// there.
    /// </summary>
    protected override void OnLoad()
    {
        if (BaldwinProduct is not null)
        {
            BaldwinProduct.LostConnection += Product_LostConnection;
        }

        RadioService.PlayStateChanged += MediaManager_StateChanged;
        _subscriptions.Add(_tinyMessengerHub.Subscribe<MusicMetadataMessage>(MusicMetadataChanged));
        var audioControlApi = BaldwinProduct?.AudioControlApi;
        if (audioControlApi is not null)
        {
            audioControlApi.AudioControlChanged += OnAudioControlChanged;
        }
    }

    protected override void CleanUp()
    {
        if (BaldwinProduct is not null)
        {
            BaldwinProduct.LostConnection -= Product_LostConnection;
        }

        RadioService.PlayStateChanged -= MediaManager_StateChanged;
        foreach (var subscription in _subscriptions)
        {
            _tinyMessengerHub.Unsubscribe(subscription);
        }

        _subscriptions.Clear();

        var audioControlApi = BaldwinProduct?.AudioControlApi;
        if (audioControlApi is not null)
        {
            audioControlApi.AudioControlChanged -= OnAudioControlChanged;
        }
    }

    /// <summary>
    /// Awaits the current audio-control value and maps both sources. On failure, or when there is
    /// no API, the default AppAudioSources is returned.
    /// </summary>
    public async Task<AppAudioSources> GetAudioSourceAsync()
    {
        var audioControlApi = BaldwinProduct?.AudioControlApi;
        if (audioControlApi is not null)
        {
            ResultBlockWithException<AudioControl> result = await audioControlApi.AudioControl.ValueTask;

            if (result.IsSuccess)
            {
                // The secondary source passes isPrimary false, so a missing value becomes Unknown
                // rather than None.
                return new AppAudioSources
                {
                    AudioSource = Convert(result.Value?.AudioSource),
                    SecondaryAudioSource = Convert(result.Value?.SecondaryAudioSource, false)
                };
            }
        }

        return new AppAudioSources();
    }

    /// <summary>
    /// Completes at once, because the speaker has no controls to refresh.
    /// </summary>
    public Task UpdatePlaybackControlsAsync()
    {
        return Task.FromResult(false);
    }

    public void ChangeChannelDown()
    {
        DebugTask.ShouldNotBeCalled();
    }

    public void ChangeChannelUp()
    {
        DebugTask.ShouldNotBeCalled();
    }

    public void Wind()
    {
        DebugTask.ShouldNotBeCalled();
    }

    public void Rewind()
    {
        DebugTask.ShouldNotBeCalled();
    }

    public void Seek(int position, string playQueueItemId)
    {
        DebugTask.ShouldNotBeCalled();
    }

    public void StartFlow()
    {
        DebugTask.ShouldNotBeCalled();
    }

    public Task<string> GetSourceAsStringAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<string>(string.Empty);
    }

    public async Task<bool> StartNetRadioStationAsync(Core.Models.Media.NetRadioInfo radioItem)
    {
        // The analytics message carries the product type name only while BLE is connected,
        // otherwise null, and it is published even when no product is present.
        _tinyMessengerHub.Publish(new NetRadioPortableAnalyticsMessage(BaldwinProduct?.IsBleConnected == true ? BaldwinProduct?.ProductType?.TypeName : null));
        // Short-circuits: without a product, the radio is not started and false is returned.
        return (BaldwinProduct is not null) && await RadioService.PlayAsync(radioItem);
    }

    /// <summary>
    /// When BLE drops while the radio service plays, the toggle runs. Because it checks the speaker
    /// first, the radio is stopped only if the speaker's last status is not Play.
    /// </summary>
    private void Product_LostConnection(object? sender, EventArgs e)
    {
        if (BaldwinProduct?.IsBleConnected is false && RadioService.IsPlaying)
        {
            PlayPauseToggle();
        }
    }

    /// <summary>
    /// Feeds the current audio-control value through the same handler as live changes, so
    /// subscribers get initial state without waiting for a change. A failed result yields a null
    /// value, which the handler ignores.
    /// </summary>
    protected override async Task InitAsync()
    {
        if (BaldwinProduct?.AudioControlApi is not null)
        {
            var result = await BaldwinProduct.AudioControlApi.AudioControl.ValueTask;
            OnAudioControlChanged(this, result.Value);
        }
    }

    /// <summary>
    /// Fire-and-forget: the write runs without blocking the caller, and a failure is only logged.
    /// Without an API, the command is dropped without notice.
    /// </summary>
    private void InvokeCommand(PlaybackCommand command)
    {
        if (BaldwinProduct?.AudioControlApi is not null)
        {
            BackgroundTask.RunNonBlocking(BaldwinProduct.AudioControlApi.WriteAudioControlAsync(command), exc =>
            {
                _logger.Error(exc, exc.Message);
            });
        }
    }

    /// <summary>
    /// Order matters: a speaker reporting Play is paused; otherwise a playing radio is stopped;
    /// otherwise the speaker is sent Play.
    /// </summary>
    private void PlayPauseToggle()
    {
        if (IsPlaying)
        {
            Pause();
            return;
        }

        if (RadioService.IsPlaying)
        {
            RadioService.Stop();
            return;
        }

        Play();
    }

    private async void GetNextRadioStation()
    {
        // Stepping only starts from a station in the cached FavouritesRadioItems; a non-favourite
        // current track does nothing.
        if (!_netRadioClient.FavouritesRadioItems.Any(x => x.Id == _portableMetadata?.TrackId))
        {
            return;
        }

        // The favourites are fetched again and the current station is looked up by id in this
        // fresh list, so a station missing from it plays nothing.
        var radioStationsResult = await _netRadioClient.GetFavoritesAsync();

        if (radioStationsResult.IsSuccess)
        {
            var radioStations = radioStationsResult.Result;

            if (radioStations is not null)
            {
                // Favourites are stepped by their position in this list, so Next plays the station
                // right after the current one.
                var currentStation = radioStations.FirstOrDefault(x => x.Id == _portableMetadata?.TrackId);

                if (currentStation is not null)
                {
                    var currentIndex = radioStations.IndexOf(currentStation);
                    // With three favourites, current index 2 wraps to index 0, and index 0 moves
                    // to index 1.
                    if (currentIndex == radioStations.Count - 1)
                    {
                        await RadioService.PlayAsync(radioStations[0]);
                    }
                    else
                    {
                        await RadioService.PlayAsync(radioStations[currentIndex + 1]);
                    }
                }
            }
        }
    }

    private async void GetPreviousRadioStation()
    {
        // Same guard as GetNextRadioStation: the current track id must be among the cached
        // favourites.
        if (!_netRadioClient.FavouritesRadioItems.Any(x => x.Id == _portableMetadata?.TrackId))
        {
            return;
        }

        // As in GetNextRadioStation, the refetched list is the one indexed, not the cached one.
        var radioStationsResult = await _netRadioClient.GetFavoritesAsync();

        if (radioStationsResult.IsSuccess)
        {
            var radioStations = radioStationsResult.Result;

            if (radioStations is not null)
            {
                var currentStation = radioStations.FirstOrDefault(x => x.Id == _portableMetadata?.TrackId);

                if (currentStation is not null)
                {
                    var currentIndex = radioStations.IndexOf(currentStation);
                    // The first station wraps round to the last; otherwise the station right before
                    // the current one plays.
                    if (currentIndex == 0)
                    {
                        // With three favourites, index 0 plays Last(), which is index 2, and index
                        // 2 plays index 1.
                        await RadioService.PlayAsync(radioStations.Last());
                    }
                    else
                    {
                        await RadioService.PlayAsync(radioStations[currentIndex - 1]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Metadata messages always report Playing, whatever the speaker's own status. The favourite
    /// flag is true when the new track id appears among the cached favourites.
    /// </summary>
    private void MusicMetadataChanged(MusicMetadataMessage metadata)
    {
        // A message without metadata clears _portableMetadata to null.
        _portableMetadata = Convert(metadata.Metadata);
        PlaybackNowPlaying playbackNowPlaying = new(string.Empty, Core.Models.Playback.PlaybackState.Playing, _portableMetadata);

        var favorite = _netRadioClient.FavouritesRadioItems.Any(x => x.Id == _portableMetadata?.TrackId);
        _nowPlaying.OnNext(new PlaybackNowPlayingChangedEvent(playbackNowPlaying, EmissionOrigin.Authoritative, false, favorite));
        _progress.OnNext(new PlaybackProgessChangedEvent(new PlaybackProgress(string.Empty, Core.Models.Playback.PlaybackState.Playing, null, false), EmissionOrigin.Authoritative));
    }

    /// <summary>
    /// Null data is ignored. Info-center metadata is preferred; it falls back to _portableMetadata
    /// when it is null or equal to Metadata.Empty.
    /// </summary>
    private void OnAudioControlChanged(object? sender, AudioControl? data)
    {
        if (data is null || _nowPlaying is null)
        {
            return;
        }

        // NetRadio is passed as the content source whatever data.AudioSource reports.
        var metadata = _infoCenterService.GetMetadata(Convert(data.PlaybackStatus), Core.Models.Content.ContentSource.NetRadio, RadioService.IsInitialized);

        PlaybackNowPlaying playbackNowPlaying = new PlaybackNowPlaying(string.Empty, Convert(data.PlaybackStatus), (metadata is not null && metadata != Metadata.Empty) ? metadata : _portableMetadata);
        // The favourite flag is checked against _portableMetadata's track id, even when the
        // info-center metadata was chosen for display.
        _nowPlaying.OnNext(new PlaybackNowPlayingChangedEvent(playbackNowPlaying, EmissionOrigin.Authoritative, false, _netRadioClient.FavouritesRadioItems.Any(x => x.Id == _portableMetadata?.TrackId)));
        _progress.OnNext(new PlaybackProgessChangedEvent(new PlaybackProgress(string.Empty, Convert(data.PlaybackStatus), null, false), EmissionOrigin.Authoritative));

        var sources = new AppAudioSources
        {
            AudioSource = Convert(data.AudioSource),
            SecondaryAudioSource = Convert(data.SecondaryAudioSource, false)
        };

        // Raised only after both subjects have been updated for this change.
        AudioSourceChanged?.Invoke(this, sources);
    }

    /// <summary>
    /// Radio play-state changes update PlaybackStateChanged and progress but leave now-playing
    /// untouched.
    /// </summary>
    private void MediaManager_StateChanged(object? sender, PlayStateChangedEventArgs e)
    {
        PlaybackStateChanged?.Invoke(this, Convert(e.State));
        _progress.OnNext(new PlaybackProgessChangedEvent(new PlaybackProgress(string.Empty, Convert(e.State), null, false), EmissionOrigin.Authoritative));
    }

    private PortableMetadata? Convert(Core.Models.Content.MusicMetadata? data)
    {
        if (data is null)
        {
            return null;
        }

        // The list always holds exactly one entry, built from ImageUrl even when that is null.
        var images = new ImageList
        {
            new ImageInfo
            {
                Url = data.ImageUrl
            }
        };

        return new PortableMetadata(TrackId: data.Id, DataType: data.Type, Name: data.Title, Duration: data.Duration, Artist: data.Artist, Album: data.Album, Images: images);
    }

    /// <summary>
    /// Id and Title are always copied; the image dictionary is set only when an image URL exists,
    /// under the single key "256x256".
    /// </summary>
    private Core.Models.Media.NetRadioInfo? Convert(PortableMetadata? data)
    {
        if (data is null)
        {
            return null;
        }

        var netRadioInfo = new Core.Models.Media.NetRadioInfo()
        {
            Id = data.TrackId,
            Title = data.Name
        };

        if (data.ImageUrl is not null)
        {
            netRadioInfo.ImageDictionary = new Dictionary<string, string> { { "256x256", data.ImageUrl } };
        }

        return netRadioInfo;
    }

    private Core.Models.Playback.PlaybackState Convert(AudioControl? audioControl)
    {
        if (audioControl is not null)
        {
            return Convert(audioControl.PlaybackStatus);
        }

        return Core.Models.Playback.PlaybackState.Unknown;
    }

    /// <summary>
    /// Statuses outside Play, Pause and Stop are logged as a warning and reported as Unknown.
    /// </summary>
    private Core.Models.Playback.PlaybackState Convert(PlaybackStatus status)
    {
        switch (status)
        {
            case PlaybackStatus.Play:
                return Core.Models.Playback.PlaybackState.Playing;
            case PlaybackStatus.Pause:
                return Core.Models.Playback.PlaybackState.Paused;
            case PlaybackStatus.Stop:
                return Core.Models.Playback.PlaybackState.Stop;
            default:
                _logger.Warn($"Unmapped status: {status}");
                return Core.Models.Playback.PlaybackState.Unknown;
        }
    }

    /// <summary>
    /// MediaPlayerState.None maps to Stop; states other than Playing, Paused and None are logged
    /// and give Unknown.
    /// </summary>
    private Core.Models.Playback.PlaybackState Convert(Core.Models.States.MediaPlayerState playerState)
    {
        switch (playerState)
        {
            case Core.Models.States.MediaPlayerState.Playing:
                return Core.Models.Playback.PlaybackState.Playing;
            case Core.Models.States.MediaPlayerState.Paused:
                return Core.Models.Playback.PlaybackState.Paused;
            case Core.Models.States.MediaPlayerState.None:
                return Core.Models.Playback.PlaybackState.Stop;
            default:
                _logger.Warn($"Unmapped status: {playerState}");
                return Core.Models.Playback.PlaybackState.Unknown;
        }
    }

    /// <summary>
    /// AudioSource.None always maps to Unknown. A null or unlisted value falls through to the last
    /// line: Convert(null) gives None, and Convert(null, false) gives Unknown.
    /// </summary>
    private Core.Models.Playback.AppAudioSource Convert(AudioSource? audioSource, bool isPrimary = true)
    {
        if (audioSource.HasValue)
        {
            switch (audioSource)
            {
                case AudioSource.Bluetooth:
                    return Core.Models.Playback.AppAudioSource.Bluetooth;
                case AudioSource.Fm:
                    return Core.Models.Playback.AppAudioSource.Fm;
                case AudioSource.NetRadio:
                    return Core.Models.Playback.AppAudioSource.Network;
                case AudioSource.AuxilaryInput:
                    return Core.Models.Playback.AppAudioSource.LineIn;
                case AudioSource.OnboardStorage:
                    return Core.Models.Playback.AppAudioSource.Local;
                case AudioSource.Mute:
                    return Core.Models.Playback.AppAudioSource.Mute;
                case AudioSource.None:
                    return Core.Models.Playback.AppAudioSource.Unknown;
            }
        }

        return isPrimary ? Core.Models.Playback.AppAudioSource.None : Core.Models.Playback.AppAudioSource.Unknown;
    }
}
