/*
 * Connects the product currently selected in the product manager to the player controls. It
 * mirrors that product's playback streams (metadata, source, progress, state, queue and queue
 * state) into its own BehaviorSubjects. It also forwards commands such as play, volume,
 * next/previous, seek and source change to the product. On every selection change it disposes the
 * previous product's subscriptions, resets metadata, progress and queue, recomputes capabilities
 * and subscribes again. All incoming updates are observed on one EventLoopScheduler, so they are
 * applied one at a time in arrival order. Commands guarded by CheckProductConnectivity are dropped
 * silently when no product is selected or it is unreachable.
 */
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Core.Models.Product.Sound;
using OneApp.Core.Models.Product.Source;
using OneApp.SharedPlatforms.Capabilities.SourceCapabilities;
using OneApp.SharedPlatforms.Providers;
using OneApp.Utilities.Extensions;
using OneApp.Application.Interfaces;
using OneApp.Logging;
using OneApp.Utilities.Threading;
using OneApp.Dratedex.Providers;
using OneApp.Core.Models.Product;
using OneApp.Dratedex.Models.Playback;
using MozartCapabilityProvider = OneApp.Mozart.Providers.MozartCapabilityProvider;
using PortableCapabilityProvider = OneApp.SharedPortableAudio.Providers.PortableCapabilityProvider;
using Observable = System.Reactive.Linq.Observable;

namespace OneApp.Managers;

public class PlayerManager : IPlayerManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("PlayerManager");

    /// <summary>
    /// Read through ProductManager; the constructor reads it straight away to hook
    /// SelectedProductChanged, so the value is created during construction.
    /// </summary>
    private readonly Lazy<IProductManager> _productManager;
    /// <summary>
    /// A single event loop thread that every product subscription observes on, so the subjects
    /// below are updated sequentially rather than from the product's own threads.
    /// </summary>
    private readonly IScheduler _scheduler;
    /// <summary>
    /// Created in the constructor with an empty source; afterwards it changes only in UpdateSource.
    /// </summary>
    private readonly BehaviorSubject<Source> _sourceBehavior;
    /// <summary>
    /// Holds the subscriptions to the current product only; they are disposed and cleared on each
    /// selection change.
    /// </summary>
    private readonly List<IDisposable> _subscriptionDisposables = new();

    private readonly BehaviorSubject<PlaybackState> _playbackStateBehavior = new(PlaybackState.PlaybackStateNone);
    private readonly BehaviorSubject<PlayerTrackMetadata?> _metadataBehavior = new(null);
    private readonly BehaviorSubject<int> _progressBehavior = new(0);
    private readonly BehaviorSubject<string?> _trackIdBehavior = new(null);
    private readonly BehaviorSubject<int?> _currentIndexBehavior = new(null);
    private readonly BehaviorSubject<List<PlayerTrackMetadata>?> _trackQueueBehavior = new(null);
    private readonly BehaviorSubject<(bool isShuffleEnabled, bool isRepeatModeEnabled)> _queueStateBehavior = new((false, false));
    /// <summary>
    /// Starts with DefaultCapabilities so CapabilitiesBehavior.Value is non-null before any product
    /// is selected, which SendNext and SendPreviousDependingOnCapability rely on.
    /// </summary>
    private readonly BehaviorSubject<SourceCapabilitiesBase?> _capabilitiesBehavior = new(new DefaultCapabilities(true));

    public event EventHandler? ReachabilityChanged;
    public event EventHandler<VolumeEventArgs>? VolumeChanged;
    public event EventHandler<int>? SeekChanged;
    public event EventHandler<PlaybackQueueState>? PlaybackQueueStateChanged;

    public BehaviorSubject<Source> SourceBehavior => _sourceBehavior;
    public BehaviorSubject<PlaybackState> PlaybackStateBehavior => _playbackStateBehavior;
    public BehaviorSubject<PlayerTrackMetadata?> MetadataBehavior => _metadataBehavior;
    public BehaviorSubject<int> ProgressBehavior => _progressBehavior;
    public BehaviorSubject<string?> TrackIdBehavior => _trackIdBehavior;
    public BehaviorSubject<int?> CurrentIndexBehavior => _currentIndexBehavior;
    public BehaviorSubject<List<PlayerTrackMetadata>?> TrackQueueBehavior => _trackQueueBehavior;
    /// <summary>
    /// The property type drops the tuple element names, so consumers see Item1 (shuffle) and Item2
    /// (repeat).
    /// </summary>
    public BehaviorSubject<(bool, bool)> QueueStateBehavior => _queueStateBehavior;
    public BehaviorSubject<SourceCapabilitiesBase?> CapabilitiesBehavior => _capabilitiesBehavior;
    /// <summary>
    /// Null until RaiseVolumeChanged accepts a change; changes with origin Startup or MediaControl
    /// never update it.
    /// </summary>
    public RangeValue? Volume { get; private set; }
    /// <summary>
    /// Last muted state accepted by RaiseVolumeChanged; SendMuteVolume toggles relative to this
    /// value.
    /// </summary>
    public bool VolumeMuted { get; private set; }
    /// <summary>
    /// False when no product is selected, because the null-conditional yields null and null is not
    /// true.
    /// </summary>
    public bool IsShuffleAndRepeatSupported => SelectedProduct?.FeatureCapabilities.SupportsDeezer is true;
    public bool HasSelectedProduct => SelectedProduct != null;
    public bool IsProductReachable => SelectedProduct is { IsReachable: true };
    public ProductType? ProductType => SelectedProduct?.ProductType;
    private IProduct? SelectedProduct { get; set; }
    private IProductManager ProductManager => _productManager.Value;

    public PlayerManager(Lazy<IProductManager> productManager)
    {
        _productManager = productManager;
        _scheduler = new EventLoopScheduler();

        // The handler is attached here, before _sourceBehavior is created on the next line.
        ProductManager.SelectedProductChanged += OnSelectedProductChanged;

        // The cast picks the Source constructor that takes a ProductInfo, giving a source with no
        // product info.
        _sourceBehavior = new BehaviorSubject<Source>(new Source((ProductInfo?)null));
        // The handler ignores its argument and reads ProductManager.SelectedProduct, so passing
        // null still adopts whatever product is already selected.
        OnSelectedProductChanged(this, new EventArg<IProduct>(null));
    }

    public void SendPlayPause()
    {
        // Each Send method starts with this guard: with no product, or an unreachable one, the
        // command is dropped without error or log.
        if (!CheckProductConnectivity())
            return;

        SelectedProduct?.NewPlayback.PlayOrPause();
    }

    public void SendSetVolume(int currentVolume, VolumeAdjustmentOrigin adjustmentOrigin)
    {
        if (!CheckProductConnectivity())
            return;

        SelectedProduct?.Volume.SetPlayerVolume(currentVolume, adjustmentOrigin);
    }

    public void SendMuteVolume()
    {
        if (!CheckProductConnectivity())
            return;

        // Sends the opposite of the last known muted state with origin MediaControl; if the
        // product reports the change back with that origin, RaiseVolumeChanged ignores it and
        // VolumeMuted is not updated from that report.
        SelectedProduct?.Volume.SetPlayerVolumeMuted(!VolumeMuted, VolumeAdjustmentOrigin.MediaControl);
    }

    public void SendLegacyVolumeUp()
    {
        if (!CheckProductConnectivity())
            return;

        SelectedProduct?.Volume.SendLegacyVolumeUp();
    }

    public void SendLegacyVolumeDown()
    {
        if (!CheckProductConnectivity())
            return;

        SelectedProduct?.Volume.SendLegacyVolumeDown();
    }

    public void SendNext()
    {
        if (!CheckProductConnectivity())
            return;

        // Capabilities decide what "next" means: FastForward maps to ChangeChannelUp, Next maps to
        // Wind, and any other value plays the next track.
        switch (CapabilitiesBehavior.Value!.NextPrevCommands)
        {
            case PlayerNextPrevCommands.FastForward:
                SelectedProduct?.NewPlayback.ChangeChannelUp();
                break;
            case PlayerNextPrevCommands.Next:
                SelectedProduct?.NewPlayback.Wind();
                break;
            default:
                SelectedProduct?.NewPlayback.PlayNext();
                break;
        }
    }

    /// <summary>
    /// Skips the queue lookup that SendPrevious does and goes straight to the capability-based
    /// command.
    /// </summary>
    public void SendPreviousOrReplay()
    {
        if (!CheckProductConnectivity())
            return;

        SendPreviousDependingOnCapability();
    }

    public void SendPrevious()
    {
        if (!CheckProductConnectivity())
            return;

        // For sources where IsDeezerOrTidalOrDlna holds and both the index and the queue are
        // known, the previous queue entry is played by id. Example: index 3 in a queue of 5 plays
        // queue[2]; at index 0 the check index - 1 > -1 fails, so it falls through to the
        // capability command.
        if (SourceBehavior.Value.SourceType.IsDeezerOrTidalOrDlna() &&
            CurrentIndexBehavior.Value is { } index &&
            TrackQueueBehavior.Value is { } queueBehavior &&
            index - 1 > -1 &&
            queueBehavior.Count > index - 1)
        {
            PlayerTrackMetadata? playerTrackMetadata = queueBehavior[index - 1];
            Play(playerTrackMetadata?.PlayQueueItemId);
            return;
        }

        SendPreviousDependingOnCapability();
    }

    public void SendPlayStop()
    {
        if (!CheckProductConnectivity())
            return;

        SelectedProduct?.NewPlayback.PlayOrStop();
    }

    public void SendSeek(int position, string playQueueItemId)
    {
        if (!CheckProductConnectivity())
            return;

        SelectedProduct?.NewPlayback.Seek(position, playQueueItemId);
        // Raised right after sending, with a null sender and the requested position, whether or
        // not the product applies the seek.
        SeekChanged?.Invoke(null, position);
    }

    /// <summary>
    /// Play, ToggleShuffle and ToggleRepeatAll skip the connectivity guard and only need a selected
    /// product.
    /// </summary>
    public void Play(string playQueueItemId)
    {
        SelectedProduct?.NewPlayback.PlayTrack(playQueueItemId);
    }

    public void ToggleShuffle()
    {
        // The returned task is not awaited, so this method returns before the toggle completes.
        SelectedProduct?.NewPlayback.ToggleShuffleAsync();
    }

    public void ToggleRepeatAll()
    {
        SelectedProduct?.NewPlayback.ToggleRepeat();
    }

    public async Task ChangeSourceAsync(Source source)
    {
        if (!CheckProductConnectivity())
            return;

        // No-op when both type and name match the source last mirrored from the product.
        if (source.SourceType == _sourceBehavior.Value?.SourceType &&
            source.SourceName == _sourceBehavior.Value?.SourceName)
        {
            return;
        }

        _logger.Debug(() => $"Start changing the playback experience for product {SelectedProduct?.FriendlyName} to {source}");

        _logger.Debug(() => $"ChangeSource to {source}.");

        if (SelectedProduct is not null)
        {
            // _sourceBehavior is not changed here; it follows only when the product's
            // SourceBehavior emits and UpdateSource runs.
            await SelectedProduct.Sources.SetSourceAsync(source);
        }
        else
        {
            _logger.Debug(() => $"Tried to change source to {source}, but no selected product");
        }
    }

    public async Task ForceQueueSettingsCall()
    {
        if (SelectedProduct is not null)
        {
            // The resulting state reaches subscribers through the QueueStateBehavior subscription,
            // not through this call's result.
            await SelectedProduct.NewPlayback.GetPlayQueueStateAsync();
        }
    }

    public async Task MoveTrackAsync(string trackId, int fromPosition, int toPosition)
    {
        if (SelectedProduct is not null)
        {
            await SelectedProduct.NewPlayback.MoveTrackAsync(trackId, fromPosition, toPosition);
        }
    }

    private void OnSelectedProductChanged(object? sender, EventArg<IProduct> eventArg)
    {
        // The previous product's subscriptions are disposed first so its later emissions no longer
        // reach the shared subjects.
        foreach (IDisposable disposable in _subscriptionDisposables)
        {
            disposable?.Dispose();
        }
        _subscriptionDisposables.Clear();

        SelectedProduct = ProductManager?.SelectedProduct;
        if (SelectedProduct is not null)
        {
            // Capabilities are computed from the product's current source right away; UpdateSource
            // recomputes them on every later source emission.
            UpdateCapabilities(SelectedProduct.NewPlayback.SourceBehavior.Value);
        }
        // Local copy captured by Setup and its lambdas, so add/remove handlers and the queue
        // request keep referring to this product even if SelectedProduct changes later.
        IProduct? currentSelectedProduct = SelectedProduct;
        // Resets metadata to null, which also sets the current index to 0 but leaves the track id
        // untouched, then resets progress to 0 and the queue to null.
        UpdatePlayerMetadata(null);
        UpdatePlayerProgress(0);

        _trackQueueBehavior.OnNext(null);

        // With no product the subjects keep these reset values and capabilities keep their
        // previous value.
        if (currentSelectedProduct is null)
            return;

        void Setup()
        {
            // FromEventPattern adds the handler on subscribe and removes it on dispose, so
            // disposing this entry detaches from IsReachableChanged.
            _subscriptionDisposables.Add(
                Observable.FromEventPattern<EventHandler<ProductEventArgs>, ProductEventArgs>(
                    handler => currentSelectedProduct.IsReachableChanged += handler,
                    handler => currentSelectedProduct.IsReachableChanged -= handler)
                .ObserveOn(_scheduler)
                .GuardedSubscribe(HandleReachabilityChanged));

            // Volume and NewPlayback are checked for null, so only the parts the product has get
            // subscriptions.
            if (currentSelectedProduct.Volume is not null)
            {
                _subscriptionDisposables.Add(currentSelectedProduct.Volume.VolumeObservable.ObserveOn(_scheduler)
                    .GuardedSubscribe(RaiseVolumeChanged));
            }

            if (currentSelectedProduct.NewPlayback is not null)
            {
                _subscriptionDisposables.Add(currentSelectedProduct.NewPlayback.PlaybackMetadataBehavior
                    .ObserveOn(_scheduler)
                    .GuardedSubscribe(UpdatePlayerMetadata));

                _subscriptionDisposables.Add(
                    currentSelectedProduct.NewPlayback.SourceBehavior.ObserveOn(_scheduler)
                        .GuardedSubscribe(UpdateSource));

                _subscriptionDisposables.Add(currentSelectedProduct.NewPlayback.PlaybackProgressBehavior
                    .ObserveOn(_scheduler)
                    .GuardedSubscribe(UpdatePlayerProgress));

                _subscriptionDisposables.Add(
                    currentSelectedProduct.NewPlayback.PlaybackStateBehavior.ObserveOn(_scheduler)
                        .GuardedSubscribe(UpdatePlaybackState));

                _subscriptionDisposables.Add(
                    currentSelectedProduct.NewPlayback.QueueBehavior.ObserveOn(_scheduler)
                        .GuardedSubscribe(UpdateQueue));

                _subscriptionDisposables.Add(
                    currentSelectedProduct.NewPlayback.QueueStateBehavior.ObserveOn(_scheduler)
                        .GuardedSubscribe(UpdateQueueteState));

                // After subscribing, the queue items are requested in the background; they arrive
                // through the QueueBehavior subscription. Task.Delay(0) is already complete, so
                // the request starts as a continuation rather than inline in this handler.
                BackgroundTask.RunNonBlocking(Task.Delay(0).ContinueWith((_) =>
                    {
                        return currentSelectedProduct.NewPlayback?.GetPlayQueueItemsAsync(); 
                    }), true);
            }
        }

        // Exceptions from Setup are logged as a warning; subscriptions added before the failure
        // stay in the list and are disposed at the next selection change.
        Safe.Call(Setup, ex => _logger.Warn(ex, "Failed while subscribing to selected product"));
    }

    private void HandleReachabilityChanged(EventPattern<ProductEventArgs> obj)
    {
        // Raised only when the event concerns the currently selected product, with this as sender
        // and empty args.
        if (SelectedProduct?.Equals(obj.EventArgs.Product) == true)
        {
            ReachabilityChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private void UpdatePlayerMetadata(PlayerTrackMetadata? playbackNow)
    {
        // The track id only moves forward on a non-empty id, so null metadata or an empty id keep
        // the last id.
        if (!string.IsNullOrEmpty(playbackNow?.PlayQueueItemId))
        {
            _trackIdBehavior.OnNext(playbackNow?.PlayQueueItemId);
        }

        _metadataBehavior.OnNext(playbackNow);
        UpdateCurrentIndex(playbackNow);

        _logger.Debug(() => "Changing metadata - TrackName: " + playbackNow?.TrackName + " - PlayQueueId: " + playbackNow?.PlayQueueItemId);
    }

    private void UpdateCurrentIndex(PlayerTrackMetadata? playbackNow)
    {
        // Example: queue ids [a, b, c] with b playing gives index 1; no match or a null queue
        // gives -1, which is emitted as 0, so subscribers cannot tell "not found" from the first
        // track.
        var track = TrackQueueBehavior.Value?.FirstOrDefault(x => x.PlayQueueItemId == playbackNow?.PlayQueueItemId);
        var index = TrackQueueBehavior.Value?.IndexOf(track ?? new PlayerTrackMetadata()) ?? -1;

        _currentIndexBehavior.OnNext(index > -1 ? index : 0);

        _logger.Debug(() => $"Changing currentIndex played - {(index > -1 ? index : 0)}");
    }

    private void UpdateSource(Source source)
    {
        // Capabilities are updated before the source is emitted, so anything reacting to the new
        // source already sees matching capabilities.
        UpdateCapabilities(source);
        _sourceBehavior.OnNext(source);

        _logger.Debug(() => "Changing source played - " + source.SourceName);
    }

    private void UpdatePlayerProgress(int playbackProgress)
    {
        ProgressBehavior?.OnNext(playbackProgress);
    }

    private void UpdatePlaybackState(PlaybackState newPlayState)
    {
        // For radio, a reported Playing is published as Buffering; every other state and source
        // passes through unchanged.
        if (_sourceBehavior.Value.SourceType == SourceType.Radio &&
            newPlayState == PlaybackState.PlaybackStatePlaying)
        {
            PlaybackStateBehavior?.OnNext(PlaybackState.PlaybackStateBuffering);
        }
        else
        {
            PlaybackStateBehavior?.OnNext(newPlayState);
        }

        _logger.Debug(() => $"Changing playback state - {PlaybackStateBehavior?.Value}");
    }

    private void UpdateQueue(List<PlayerTrackMetadata> queue)
    {
        _trackQueueBehavior.OnNext(queue);
        // Recomputes the index against the new queue with the last metadata, since metadata can
        // arrive before the queue that contains it.
        UpdateCurrentIndex(_metadataBehavior.Value);
    }

    private void UpdateQueueteState((bool isShuffleEnabled, bool isRepeatModeEnabled) state)
    {
        _queueStateBehavior.OnNext(state);
    }

    private void HandlePlaybackProgessChangedEvent(int progress)
    {
        // Feeds progress through the same path the progress subscription uses.
        UpdatePlayerProgress(progress);
    }

    private void RaisePlayerQueueChanged(List<PlayerTrackMetadata> trackViewModels)
    {
        // Replaces the queue without recomputing the current index, unlike UpdateQueue.
        TrackQueueBehavior.OnNext(trackViewModels);
    }

    private void RaisePlayerQueueStateChanged(PlaybackQueueState state)
    {
        PlaybackQueueStateChanged?.Invoke(this, state);
    }

    private void RaiseVolumeChanged(VolumeData? eArgs)
    {
        // Null data and changes from Startup or MediaControl are ignored; any other origin updates
        // Volume and VolumeMuted and raises VolumeChanged.
        if (eArgs is null ||
            eArgs.Origin == VolumeAdjustmentOrigin.Startup ||
            eArgs.Origin == VolumeAdjustmentOrigin.MediaControl)
        {
            return;
        }

        Volume = eArgs.Volume;
        VolumeMuted = eArgs.VolumeMuted;

        _logger.Debug(() => $"Raising VolumeChanged (level: {eArgs.Volume}) from origin: {eArgs.Origin}.");
        VolumeChanged?.Invoke(this, new VolumeEventArgs(eArgs.Volume, eArgs.Origin, VolumeMuted));
    }

    private void UpdateCapabilities(Source source)
    {
        // Picks the capability provider by ProductSoftware: Mozart, then PortableAudio and both
        // SoundTouch kinds, and all others fall to the Dratedex provider. ProductType is asserted
        // non-null; both callers run for a product that has been selected.
        if (ProductType!.ProductSoftware == global::OneApp.Core.Models.Product.ProductSoftware.Mozart)
        {
            _capabilitiesBehavior.OnNext(MozartCapabilityProvider.CreateSourceCapabilities(source, ProductType));
        }
        else if (ProductType.ProductSoftware == global::OneApp.Core.Models.Product.ProductSoftware.PortableAudio ||
            ProductType.ProductSoftware == global::OneApp.Core.Models.Product.ProductSoftware.SoundTouchAccessories ||
            ProductType.ProductSoftware == global::OneApp.Core.Models.Product.ProductSoftware.SoundTouchMirror)
        {
            _capabilitiesBehavior.OnNext(PortableCapabilityProvider.CreateSourceCapabilities(source, ProductType));
        }
        else
        {
            _capabilitiesBehavior.OnNext(DratedexCapabilityProvider.CreateSourceCapabilities(source, ProductType));
        }
    }

    #region Send Helpers

    private bool CheckProductConnectivity()
    {
        // False when no product is selected.
        return SelectedProduct?.IsReachable == true;
    }

    private void SendPreviousDependingOnCapability()
    {
        // Mirrors SendNext: FastForward maps to ChangeChannelDown, Next maps to Rewind, and any
        // other value plays the previous track.
        switch (CapabilitiesBehavior.Value.NextPrevCommands)
        {
            case PlayerNextPrevCommands.FastForward:
                SelectedProduct?.NewPlayback.ChangeChannelDown();
                break;
            case PlayerNextPrevCommands.Next:
                SelectedProduct?.NewPlayback.Rewind();
                break;
            default:
                SelectedProduct?.NewPlayback.PlayPrevious();
                break;
        }
    }
    #endregion
}
