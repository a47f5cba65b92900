using OneApp.Core.Events;
using OneApp.Dratedex.Models.Playback;

namespace OneApp.Dratedex.Managers.Playback;

/// <summary>
/// Failures are raised through PlaybackQueueSyncException rather than thrown.
/// </summary>
public interface IPlayQueueSyncManager
{
  /// <summary>
  /// Is fired when the current queue was updated.
  /// </summary>
  event EventHandler<PlaybackQueueSyncUpdateEventArgs> PlaybackQueueSyncUpdated;

  /// <summary>
  /// Is fired when something went wrong while syncronizing the Play Queue between the app and product.
  /// </summary>
  event EventHandler<EventArg<Exception?>> PlaybackQueueSyncException;

  /// <summary>
  /// Synchronizes the cached PlayQueue to the one stored on the product.
  /// Only items that are in the PlayQueue on the product will be synced. Any items in the providedPlaybackQueue is ignored if it is a cache and it is only for the given client.
  /// <param name="expectedQueueId">Checks that the current playqueue on product has the expected id.</param>
  /// </summary>
  Task<bool> SyncAsync(int lastRevision, string? expectedQueueId = null, CancellationToken cancellationToken = default);
}
