/*
 * Exposes the selected product's playback as BehaviorSubjects, which keep a current value and
 * replay it to each new subscriber. Alongside them sit change events, read-only product state,
 * playback commands and asynchronous queue and source calls.
 */
using System.Reactive.Subjects;
using OneApp.Dratedex.Models.Playback;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Playback;
using OneApp.Core.Models.Product.Sound;
using OneApp.Core.Models.Product.Source;
using OneApp.SharedPlatforms.Capabilities.SourceCapabilities;

namespace OneApp.Application.Interfaces;

public interface IPlayerManager
{
    #region Behavior Subjects

    BehaviorSubject<Source> SourceBehavior { get; }
    BehaviorSubject<PlaybackState> PlaybackStateBehavior { get; }
    BehaviorSubject<PlayerTrackMetadata> MetadataBehavior { get; }
    BehaviorSubject<int> ProgressBehavior { get; }
    BehaviorSubject<string> TrackIdBehavior { get; }
    /// <summary>
    /// Nullable, so subscribers must handle a state with no current index.
    /// </summary>
    BehaviorSubject<int?> CurrentIndexBehavior { get; }
    BehaviorSubject<List<PlayerTrackMetadata>> TrackQueueBehavior { get; }
    /// <summary>
    /// Publishes two queue flags as one tuple, so both always arrive together.
    /// </summary>
    BehaviorSubject<(bool isWritable, bool canBeDeleted)> QueueStateBehavior { get; }
    BehaviorSubject<SourceCapabilitiesBase> CapabilitiesBehavior { get; }

    #endregion

    #region Events

    event EventHandler ReachabilityChanged;
    event EventHandler<int> SeekChanged;
    event EventHandler<VolumeEventArgs> VolumeChanged;
    event EventHandler<PlaybackQueueState> PlaybackQueueStateChanged;

    #endregion

    #region Properties

    RangeValue Volume { get; }
    bool VolumeMuted { get; }
    bool IsShuffleAndRepeatSupported { get; }
    bool HasSelectedProduct { get; }
    bool IsProductReachable { get; }
    ProductType ProductType { get; }

    #endregion

    #region Playback Controls

    /// <summary>
    /// Commands return void, so callers get no result or completion signal and must watch the
    /// subjects or events to see their effect.
    /// </summary>
    void SendPlayPause();
    void SendSetVolume(int currentVolume, VolumeAdjustmentOrigin adjustmentOrigin);
    void SendMuteVolume();
    void SendLegacyVolumeUp();
    void SendLegacyVolumeDown();
    void SendNext();
    void SendPreviousOrReplay();
    void SendPrevious();
    void SendPlayStop();
    /// <summary>
    /// A seek names the queue item as well as the position, so the position applies to that item.
    /// </summary>
    void SendSeek(int position, string playQueueItemId);
    void Play(string playQueueItemId);
    void ToggleShuffle();
    void ToggleRepeatAll();

    #endregion

    #region Queue & Source Management

    /// <summary>
    /// Source, queue-settings and track-move calls are the only awaitable operations here.
    /// </summary>
    Task ChangeSourceAsync(Source source);
    Task ForceQueueSettingsCall();
    Task MoveTrackAsync(string trackId, int fromPosition, int toPosition);

    #endregion
}
