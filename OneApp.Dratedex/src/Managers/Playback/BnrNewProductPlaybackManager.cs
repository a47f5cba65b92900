using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Playback;
using OneApp.Dratedex.Api.Content.Models.Stations;
using OneApp.Dratedex.Api.Notification;
using OneApp.Dratedex.Api.Zone;
using OneApp.Dratedex.Factories;
using OneApp.Dratedex.Models.Playback;
using OneApp.Logging;
using OneApp.Utilities;
using ProductSource = OneApp.Core.Models.Product.Source.Source;

namespace OneApp.Dratedex.Managers.Playback;

/// <summary>
/// Playback of a Dratedex product for the player: the now-playing, queue, progress and active
/// source handlers follow the product's notifications, and their state is published on the
/// behaviours; the actions go through the command manager.
/// </summary>
public class BnrNewProductPlaybackManager : INewProductPlaybackManager
{
    private readonly ILogger _logger;
    private readonly ZoneApi _zoneApi;
    private readonly CommandManager _commandManager;
    private readonly List<IDisposable> _subscriptions = [];

    public BnrNewProductPlaybackManager(ZoneApi zoneApi, ProductInfo productInfo, IRalvinexNotifyClient notifyClient, CommandManager commandManager,
        PlayQueueSyncManager playQueueSyncManager, ITinyMessengerHub messengerHub, IScheduler scheduler)
    {
        _logger = LoggerFactory.CreateLogger($"{nameof(BnrNewProductPlaybackManager)}_{productInfo?.LogName}");
        _zoneApi = zoneApi;
        _commandManager = commandManager;

        PlayQueueInfoHandler = new PlayQueueInfoHandler(productInfo, playQueueSyncManager, notifyClient, messengerHub, scheduler);
        NowPlayingInfoHandler = new NowPlayingInfoHandler(productInfo, notifyClient, messengerHub, scheduler);
        ProgressInfoHandler = new ProgressInfoHandler(productInfo, notifyClient, NowPlayingInfoHandler);
        BnrActiveSourceHandler = new BnrActiveSourceHandler(zoneApi, productInfo, notifyClient, PlayQueueInfoHandler, DratedexProductTypeFactory.GetByProductInfo(productInfo));

        SourceBehavior = new BehaviorSubject<ProductSource>(new ProductSource(productInfo));
        _subscriptions.Add(BnrActiveSourceHandler.ActiveSourceObservable
            .Where(o => o.IsSuccessful && o.Result != null)
            .Subscribe(o => SourceBehavior.OnNext(o.Result)));
        _subscriptions.Add(NowPlayingInfoHandler.PlaybackNowPlayingObservable.Subscribe(OnNowPlaying));
        _subscriptions.Add(ProgressInfoHandler.PlaybackProgressObservable.Subscribe(OnProgress));
        _subscriptions.Add(PlayQueueInfoHandler.PlaybackQueueObservable.Subscribe(e => QueueBehavior.OnNext(ToQueue(e?.PlaybackQueue))));
        _subscriptions.Add(PlayQueueInfoHandler.PlaybackQueueStateObservable.Subscribe(s => QueueStateBehavior.OnNext((s?.IsRepeatAll ?? false, s?.IsShuffle ?? false))));
    }

    public PlayQueueInfoHandler PlayQueueInfoHandler { get; }

    public NowPlayingInfoHandler NowPlayingInfoHandler { get; }

    public ProgressInfoHandler ProgressInfoHandler { get; }

    public IDratedexActiveSourceHandler BnrActiveSourceHandler { get; }

    public BehaviorSubject<ProductSource> SourceBehavior { get; }

    public BehaviorSubject<PlaybackState> PlaybackStateBehavior { get; } = new(PlaybackState.Unknown);

    public BehaviorSubject<PlayerTrackMetadata> PlaybackMetadataBehavior { get; } = new(null!);

    public BehaviorSubject<int> PlaybackProgressBehavior { get; } = new(0);

    public BehaviorSubject<List<PlayerTrackMetadata>> QueueBehavior { get; } = new(null!);

    /// <summary>
    /// (repeat, shuffle), the order the player reads it in.
    /// </summary>
    public BehaviorSubject<(bool, bool)> QueueStateBehavior { get; } = new((false, false));

    private bool IsPlaying => PlaybackStateBehavior.Value is PlaybackState.Playing or PlaybackState.StartingPlay;

    private PlaybackQueue PlaybackQueue => PlayQueueInfoHandler.PlaybackQueue;

    public void Play() => NowPlayingInfoHandler.HandleActionResume(_commandManager.Resume());

    public void Pause() => NowPlayingInfoHandler.HandleActionPause(_commandManager.Pause());

    public void PlayOrPause()
    {
        if (IsPlaying)
            Pause();
        else
            Play();
    }

    public void Seek(int position, string playQueueItemId) => _commandManager.Seek(position, playQueueItemId);

    public void PlayNext() => NowPlayingInfoHandler.HandleActionForward(_commandManager.Forward(), PlaybackQueue, PlayQueueInfoHandler.PlaybackQueueState.IsShuffle);

    public void PlayPrevious() => NowPlayingInfoHandler.HandleActionBackward(_commandManager.Backward(), PlaybackQueue, PlayQueueInfoHandler.PlaybackQueueState.IsShuffle);

    /// <summary>
    /// An id not in the queue is still sent to the product, which knows its whole queue.
    /// </summary>
    public void PlayTrack(string playQueueItemId)
    {
        if (playQueueItemId == null)
            return;

        var node = PlaybackQueue.FlattenPlaybackNodes.FirstOrDefault(n => n.PlayQueueItemId == playQueueItemId)
                   ?? new PlaybackNode(playQueueItemId, default, string.Empty);
        NowPlayingInfoHandler.HandleActionPlay(_commandManager.Play(playQueueItemId), node);
    }

    /// <summary>
    /// Syncs the queue the active source expects; the result arrives on QueueBehavior.
    /// </summary>
    public Task GetPlayQueueItemsAsync() => PlayQueueInfoHandler.StartSyncAsync(BnrActiveSourceHandler.GetExpectedPlayQueueId());

    public Task GetPlayQueueStateAsync()
    {
        var state = PlayQueueInfoHandler.PlaybackQueueState;
        QueueStateBehavior.OnNext((state.IsRepeatAll, state.IsShuffle));
        return Task.CompletedTask;
    }

    public void PlayOrStop()
    {
        if (IsPlaying)
            Stop();
        else
            Play();
    }

    public void Stop() => NowPlayingInfoHandler.HandleActionStop(_commandManager.Stop());

    public void ChangeChannelUp() => NowPlayingInfoHandler.HandleChannelChange(_commandManager.ListUp());

    public void ChangeChannelDown() => NowPlayingInfoHandler.HandleChannelChange(_commandManager.ListDown());

    public void Wind() => NowPlayingInfoHandler.HandleActionWindRewind(_commandManager.Wind());

    public void Rewind() => NowPlayingInfoHandler.HandleActionWindRewind(_commandManager.Rewind());

    public void StartFlow() => DebugTask.ShouldNotBeCalled();

    /// <summary>
    /// The station is queued and played at once, as a TuneIn station whose id is the radio's, the
    /// form net radio stations take on the product (ContentConverter).
    /// </summary>
    public async Task<bool> StartNetRadioStationAsync(NetRadioInfo radioItem)
    {
        var request = _zoneApi?.PlayQueueGroup.GetPlayQueueResource()
            .BuildAddWithInstantPlayRequest(new TuneInStation(radioItem.Id, radioItem.Title, null, radioItem.Id));
        if (request == null)
            return false;

        var response = await request.ExecuteAsync();
        if (!response.IsSuccessful)
            _logger.Warn($"Failed to start net radio station {radioItem.Id}: {response.Error?.ToLogString()}");

        return response.IsSuccessful;
    }

    /// <summary>
    /// The track goes before the item now at the target position; moved to the end it goes after
    /// the last one, which the product's move request does not express, so nothing is sent then.
    /// </summary>
    public Task MoveTrackAsync(string trackId, int fromPosition, int toPosition)
    {
        var nodes = PlaybackQueue.FlattenPlaybackNodes;
        var moved = nodes.FirstOrDefault(n => n.PlayQueueItemId == trackId);
        if (moved == null)
            return Task.CompletedTask;

        var target = toPosition > fromPosition ? toPosition + 1 : toPosition;
        var beforeId = target >= 0 && target < nodes.Count ? nodes[target].PlayQueueItemId : null;
        PlayQueueInfoHandler.HandleActionMove(_commandManager.Move(moved, beforeId));
        return Task.CompletedTask;
    }

    public Task ToggleRepeat()
    {
        PlayQueueInfoHandler.HandleActionToggleRepeat(_commandManager.ToggleRepeat());
        return Task.CompletedTask;
    }

    public Task ToggleShuffleAsync()
    {
        PlayQueueInfoHandler.HandleActionToggleShuffle(_commandManager.ToggleShuffle());
        return Task.CompletedTask;
    }

    public void Dispose()
    {
        _subscriptions.ForEach(s => s.Dispose());
        _subscriptions.Clear();
    }

    private void OnNowPlaying(PlaybackNowPlayingChangedEvent changedEvent)
    {
        var nowPlaying = changedEvent?.PlaybackNowPlaying;
        PlaybackStateBehavior.OnNext(nowPlaying?.State ?? PlaybackState.Unknown);
        PlaybackMetadataBehavior.OnNext(nowPlaying?.Metadata is { } metadata ? ToPlayerTrackMetadata(metadata, nowPlaying.NowPlayingId) : null!);
    }

    /// <summary>
    /// The product tells whether it plays, pauses or stops with its progress.
    /// </summary>
    private void OnProgress(PlaybackProgessChangedEvent changedEvent)
    {
        PlaybackProgressBehavior.OnNext(changedEvent?.PlaybackProgress?.Position ?? 0);
        if (changedEvent?.PlaybackProgress?.State is { } state and not PlaybackState.Unknown)
            PlaybackStateBehavior.OnNext(state);
    }

    private static List<PlayerTrackMetadata> ToQueue(PlaybackQueue? queue)
    {
        return queue?.FlattenPlaybackNodes
            .Select(node => ToPlayerTrackMetadata(node.BuildMetadata(), node.PlayQueueItemId, node))
            .ToList() ?? [];
    }

    /// <summary>
    /// Images are picked by their size names; a missing size falls back to the first image.
    /// </summary>
    private static PlayerTrackMetadata ToPlayerTrackMetadata(Metadata? metadata, string playQueueItemId, PlaybackNode? node = null)
    {
        var images = metadata?.Images;
        string ImageUrl(string size) => images?.FirstOrDefault(i => i.Size?.Contains(size, StringComparison.OrdinalIgnoreCase) == true)?.Url
                                        ?? images?.FirstOrDefault()?.Url ?? string.Empty;

        return new PlayerTrackMetadata
        {
            Id = metadata?.SourceId ?? string.Empty,
            TrackName = metadata?.Name ?? node?.DisplayName ?? string.Empty,
            ArtistName = (metadata as StoredMusicMetadata)?.ArtistName ?? string.Empty,
            Duration = metadata?.Duration,
            Organization = (metadata as NetRadioMetadata)?.Description ?? string.Empty,
            CoverSmallImageUrl = ImageUrl("small"),
            CoverImageUrl = ImageUrl("medium"),
            CoverLargeImageUrl = ImageUrl("large"),
            PlayQueueItemId = playQueueItemId ?? string.Empty,
            CurrentPlaybackNode = node!,
            CanBeRemovedFromQueue = node != null,
            TrackNumber = (metadata as INumerableTrackMetadata)?.TrackNumber ?? 0
        };
    }
}
