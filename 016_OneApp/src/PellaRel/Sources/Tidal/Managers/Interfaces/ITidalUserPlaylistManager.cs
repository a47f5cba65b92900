using PellaRel.Sources.Tidal.Models;
using PellaRel.Core.Models.Playback;
using PellaRel.Core.Models.Product.Playback.TrackInfo;
using PellaRel.Sources.Tidal.Models.Manager;

namespace PellaRel.Sources.Tidal.Managers.Interfaces;

/// <summary>
/// Deletes the user's playlists or single playlist tracks and reports collection changes.
/// </summary>
public interface ITidalUserPlaylistManager
{
    event EventHandler<AppMediaUserPlaylistCollectionChangedEventArgs> OnUserPlaylistCollectionChanged;
    /// <summary>
    /// The bool result reports whether the delete succeeded.
    /// </summary>
    Task<bool> DeleteUserPlaylistAsync(AppPlaylist contentItem);
    /// <summary>
    /// The playlist id names the playlist the track is removed from.
    /// </summary>
    Task<bool> DeleteUserPlaylistTrackAsync(string playlistId, AppTrack contentItem);
}
