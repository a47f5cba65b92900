using System.Reactive;

using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Dratedex.Models.Playback;

namespace OneApp.Dratedex.Managers.Playqueue;

/// <summary>
/// PlaybackQueue and PlaybackQueueState are snapshots. Subscribe to PlayQueueObservable for
/// changes.
/// </summary>
public interface IPlayQueueControl
{
#region observable
  /// <summary>
  /// What is fired whenever the PlayQueue is changed.
  /// </summary>
  IObservable<PlaybackQueueChangedEvent> PlayQueueObservable { get; }
#endregion


#region functions
  PlaybackQueue PlaybackQueue { get; }
  PlaybackQueueState PlaybackQueueState { get; }

  void Play(PlaybackNode item);

  /// <summary>
  /// Deletes the provided track from the PlayQueue.
  /// <para>
  /// If the selection is nothing, this method will do nothing.
  /// If the specific track is the same as what is currently playing.
  /// Then the playback will skip to next track after deleting it.
  /// </para>
  /// </summary>
  void Delete(PlaybackNode track);

  /// <summary>
  /// Pulls the queue from the product.
  /// </summary>
  Task SyncPlaybackQueueAsync();

  /// <summary>
  /// Clears the playqueue.
  /// </summary>
  void ClearPlayQueue();

  /// <summary>
  /// Moves the provided id to the before the destinationTrack on the queue (ex. movedItemId = trackId2, beforeId = trackId4)
  /// </summary>
  void Move(PlaybackNode movedItem, string? beforeId);

  /// <summary>
  /// The toggles flip the current mode, so calling one twice restores the original setting.
  /// </summary>
  void ToggleShuffle();

  void ToggleRepeatAll();
#endregion
}
