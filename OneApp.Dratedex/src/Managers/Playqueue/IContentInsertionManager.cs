/*
 * Inserts content into the play queue at three positions (play now, end of queue, play next), each
 * taking a single track, a track list with optional container metadata, or a station. All methods
 * return void, so callers get no completion or success signal.
 */
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Product.Playback;

namespace OneApp.Dratedex.Managers.Playqueue;

public interface IContentInsertionManager
{
  void InsertAndPlayInstantly(ITrack track);

  /// <summary>
  /// Clears the queue by default, while the station overload below defaults to keeping it.
  /// </summary>
  void InsertAndPlayInstantly(List<ITrack> trackList, ContainerMetadata? containerMetadata, bool shouldClearQueue = true);

  void InsertAndPlayInstantly(IStation station, bool clearQueue = false);

  void InsertAtBackendOfPlayqueue(ITrack track);

  void InsertAtBackendOfPlayqueue(List<ITrack> trackList, ContainerMetadata? containerMetadata);

  void InsertAtBackendOfPlayqueue(IStation station);

  void InsertAsPlayNext(ITrack track);

  void InsertAsPlayNext(List<ITrack> trackList, ContainerMetadata? containerMetadata);

  void InsertAsPlayNext(IStation station);
}
