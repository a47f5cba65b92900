using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Playback;
using OneApp.Dratedex.Api.Notification;
using OneApp.Dratedex.Api.Zone;
using OneApp.Dratedex.Managers.Playqueue;
using OneApp.Dratedex.Models.Playback;
using OneApp.Logging;
using ContainerMetadata = OneApp.Core.Models.Product.Playback.ContainerMetadata;
using ITrack = OneApp.Core.Interfaces.Playback.ITrack;

namespace OneApp.Dratedex.Managers.Playback;

/// <summary>
/// Playback of a Dratedex product for the product pages: the transport actions go to the player's
/// playback manager; the now-playing, progress and play queue follow the product's notifications
/// through this manager's own handlers, and content is inserted through the insertion manager.
/// </summary>
public class BnrPlaybackManager : IProductPlaybackManager, IPlayQueueControl, IContentInsertionManager
{
    private readonly ILogger _logger;
    private readonly InsertionManager _insertionManager;
    private readonly CommandManager _commandManager;
    private readonly INewProductPlaybackManager _playback;
    private readonly NowPlayingInfoHandler _nowPlayingInfoHandler;
    private readonly ProgressInfoHandler _progressInfoHandler;
    private readonly PlayQueueInfoHandler _playQueueInfoHandler;
    private readonly List<IDisposable> _subscriptions = [];

    public BnrPlaybackManager(ZoneApi zoneApi, ProductInfo productInfo, ProductType productType, IRalvinexNotifyClient notifyClient, InsertionManager insertionManager,
        CommandManager commandManager, PlayQueueSyncManager playQueueSyncManager, ITinyMessengerHub messengerHub, IScheduler scheduler, INewProductPlaybackManager playback)
    {
        _logger = LoggerFactory.CreateLogger($"{nameof(BnrPlaybackManager)}_{productInfo?.LogName}");
        _insertionManager = insertionManager;
        _commandManager = commandManager;
        _playback = playback;

        _nowPlayingInfoHandler = new NowPlayingInfoHandler(productInfo, notifyClient, messengerHub, scheduler);
        _progressInfoHandler = new ProgressInfoHandler(productInfo, notifyClient, _nowPlayingInfoHandler);
        _playQueueInfoHandler = new PlayQueueInfoHandler(productInfo, playQueueSyncManager, notifyClient, messengerHub, scheduler);

        PlaybackNowPlaying = new LazyResultBlock<PlaybackNowPlaying>(new PlaybackNowPlaying());
        _subscriptions.Add(_nowPlayingInfoHandler.PlaybackNowPlayingObservable.Subscribe(OnNowPlaying));
        if (_playback != null)
        {
            _subscriptions.Add(_playback.SourceBehavior.Subscribe(source => AudioSourceChanged?.Invoke(this, ToAudioSources(source))));
        }
    }

    public event EventHandler<AppAudioSources> AudioSourceChanged;
    public event EventHandler<PlaybackState> PlaybackStateChanged;
    public event EventHandler<PlaybackContentMetadata> OnContentMetaDataChanged;

    public IObservable<PlaybackNowPlayingChangedEvent> PlaybackNowPlayingObservable => _nowPlayingInfoHandler.PlaybackNowPlayingObservable;

    public IObservable<PlaybackProgessChangedEvent> PlaybackProgressObservable => _progressInfoHandler.PlaybackProgressObservable;

    public LazyResultBlock<PlaybackNowPlaying> PlaybackNowPlaying { get; private set; }

    public PlaybackProgress PlaybackProgress => _progressInfoHandler.PlaybackProgress;

    public IObservable<PlaybackQueueChangedEvent> PlayQueueObservable => _playQueueInfoHandler.PlaybackQueueObservable;

    public PlaybackQueue PlaybackQueue => _playQueueInfoHandler.PlaybackQueue;

    public PlaybackQueueState PlaybackQueueState => _playQueueInfoHandler.PlaybackQueueState;

    private string NowPlayingId => _nowPlayingInfoHandler.PlaybackNowPlaying?.NowPlayingId;

    #region Transport (the player's playback manager)

    public void Play() => _playback?.Play();
    public void Pause() => _playback?.Pause();
    public void PlayOrPause() => _playback?.PlayOrPause();
    public void Seek(int position, string playQueueItemId) => _playback?.Seek(position, playQueueItemId);
    public void PlayNext() => _playback?.PlayNext();
    public void PlayPrevious() => _playback?.PlayPrevious();
    public void PlayOrStop() => _playback?.PlayOrStop();
    public void Stop() => _playback?.Stop();
    public void ChangeChannelUp() => _playback?.ChangeChannelUp();
    public void ChangeChannelDown() => _playback?.ChangeChannelDown();
    public void Wind() => _playback?.Wind();
    public void Rewind() => _playback?.Rewind();
    public void StartFlow() => _playback?.StartFlow();
    public Task<bool> StartNetRadioStationAsync(NetRadioInfo radioItem) => _playback?.StartNetRadioStationAsync(radioItem) ?? Task.FromResult(false);

    #endregion

    /// <summary>
    /// The product's notifications keep the state current, so there is nothing to fetch.
    /// </summary>
    public Task UpdatePlaybackControlsAsync() => Task.CompletedTask;

    public Task<AppAudioSources> GetAudioSourceAsync() => Task.FromResult(ToAudioSources(_playback?.SourceBehavior.Value));

    public Task<string> GetSourceAsStringAsync() => Task.FromResult(_playback?.SourceBehavior.Value?.SourceName ?? string.Empty);

    public Task<PlaybackContentMetadata> GetPlaybackStateAsync() => Task.FromResult(ToContentMetadata(GetMetadata()));

    public Metadata GetMetadata() => _nowPlayingInfoHandler.PlaybackNowPlaying?.Metadata;

    #region IPlayQueueControl

    public void Play(PlaybackNode item) => _nowPlayingInfoHandler.HandleActionPlay(_commandManager.Play(item.PlayQueueItemId), item);

    public void Delete(PlaybackNode track) => _playQueueInfoHandler.HandleActionDelete(_commandManager.Delete(track));

    /// <summary>
    /// Fetches the queue the product reported last; before its first report there is none.
    /// </summary>
    public Task SyncPlaybackQueueAsync() => _playQueueInfoHandler.StartSyncAsync(PlaybackQueue?.Id);

    public void ClearPlayQueue() => _playQueueInfoHandler.HandleActionClearPlayQueue(_insertionManager.ClearPlayQueue());

    public void Move(PlaybackNode movedItem, string? beforeId) => _playQueueInfoHandler.HandleActionMove(_commandManager.Move(movedItem, beforeId));

    public void ToggleShuffle() => _playQueueInfoHandler.HandleActionToggleShuffle(_commandManager.ToggleShuffle());

    public void ToggleRepeatAll() => _playQueueInfoHandler.HandleActionToggleRepeat(_commandManager.ToggleRepeat());

    #endregion

    #region IContentInsertionManager

    public void InsertAndPlayInstantly(ITrack track) => _nowPlayingInfoHandler.HandleActionInsertAndPlay(_insertionManager.Insert(track, true));

    public void InsertAndPlayInstantly(List<ITrack> trackList, ContainerMetadata? containerMetadata, bool shouldClearQueue = true) =>
        _nowPlayingInfoHandler.HandleActionInsertAndPlay(_insertionManager.Insert(trackList, containerMetadata, true, shouldClearQueue));

    public void InsertAndPlayInstantly(IStation station, bool clearQueue = false) =>
        _nowPlayingInfoHandler.HandleActionInsertAndPlay(_insertionManager.Insert(station, true, clearQueue));

    public void InsertAtBackendOfPlayqueue(ITrack track) => ObserveInsertion(_insertionManager.Insert(track, false));

    public void InsertAtBackendOfPlayqueue(List<ITrack> trackList, ContainerMetadata? containerMetadata) =>
        ObserveInsertion(_insertionManager.Insert(trackList, containerMetadata, false, false));

    public void InsertAtBackendOfPlayqueue(IStation station) => ObserveInsertion(_insertionManager.Insert(station, false));

    public void InsertAsPlayNext(ITrack track) => ObserveInsertion(_insertionManager.Insert(track, NowPlayingId));

    public void InsertAsPlayNext(List<ITrack> trackList, ContainerMetadata? containerMetadata) =>
        ObserveInsertion(_insertionManager.Insert(trackList, containerMetadata, NowPlayingId));

    public void InsertAsPlayNext(IStation station) => ObserveInsertion(_insertionManager.Insert(station, NowPlayingId));

    #endregion

    public void Dispose()
    {
        _subscriptions.ForEach(s => s.Dispose());
        _subscriptions.Clear();
    }

    /// <summary>
    /// An insertion that does not play at once only reports its failure.
    /// </summary>
    private void ObserveInsertion(IObservable<string>? insertion)
    {
        if (insertion == null)
        {
            _logger.Warn("Insert action failed - nothing to insert.");
            return;
        }

        _subscriptions.Add(insertion.Subscribe(_ => { }, ex => _logger.Error(ex, "Insert action failed")));
    }

    private void OnNowPlaying(PlaybackNowPlayingChangedEvent changedEvent)
    {
        var previous = PlaybackNowPlaying.Result?.Value;
        var nowPlaying = changedEvent?.PlaybackNowPlaying ?? new PlaybackNowPlaying();
        PlaybackNowPlaying = new LazyResultBlock<PlaybackNowPlaying>(nowPlaying);

        if (previous?.State != nowPlaying.State)
        {
            PlaybackStateChanged?.Invoke(this, nowPlaying.State);
        }

        if (!ReferenceEquals(previous?.Metadata, nowPlaying.Metadata))
        {
            OnContentMetaDataChanged?.Invoke(this, ToContentMetadata(nowPlaying.Metadata));
        }
    }

    private static PlaybackContentMetadata ToContentMetadata(Metadata? metadata)
    {
        return new PlaybackContentMetadata
        {
            Id = metadata?.PlayQueueItemId,
            Title = metadata?.Name ?? string.Empty,
            AlbumName = metadata?.Album ?? string.Empty,
            ArtistName = (metadata as StoredMusicMetadata)?.ArtistName ?? string.Empty,
            TotalDuration = metadata?.Duration,
            Source = metadata?.ContentSource.ToString() ?? string.Empty,
            SourceInternalId = metadata?.SourceId ?? string.Empty
        };
    }

    /// <summary>
    /// The audio source the app shows for the product's active source; a type with no audio source
    /// of its own is Unknown.
    /// </summary>
    private static AppAudioSources ToAudioSources(OneApp.Core.Models.Product.Source.Source? source)
    {
        var audioSource = source?.SourceType switch
        {
            null or SourceType.None => AppAudioSource.NoSource,
            SourceType.Bluetooth or SourceType.BluetoothIn => AppAudioSource.Bluetooth,
            SourceType.LineIn or SourceType.LineInAnalog or SourceType.AnalogIn => AppAudioSource.Line_In,
            SourceType.Optical or SourceType.TosLink or SourceType.SpdifIn or SourceType.LineInDigital or SourceType.DigitalIn => AppAudioSource.Optical,
            SourceType.USB or SourceType.BulkStorageUsb => AppAudioSource.USB,
            SourceType.Deezer or SourceType.DeezerFlow => AppAudioSource.Deezer,
            SourceType.Spotify or SourceType.SpotifyConnect => AppAudioSource.Spotify,
            SourceType.NetRadio or SourceType.TuneIn or SourceType.Radio => AppAudioSource.Radio,
            SourceType.ChromeCast or SourceType.GoogleCast or SourceType.Casting => AppAudioSource.Chromecast,
            SourceType.Airplay => AppAudioSource.Airplay,
            SourceType.TidalConnect or SourceType.Tidal => AppAudioSource.TidalConnect,
            SourceType.Xbox => AppAudioSource.Xbox,
            SourceType.Dongle => AppAudioSource.Dongle,
            _ => AppAudioSource.Unknown
        };

        return new AppAudioSources { AudioSource = audioSource };
    }
}
