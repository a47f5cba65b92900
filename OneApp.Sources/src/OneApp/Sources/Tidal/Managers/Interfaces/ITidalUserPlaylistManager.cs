/*
 * Declares Tidal user-playlist removal, for a whole playlist or a single track by playlist id,
 * with success returned as a bool and a change event.
 */
using OneApp.Sources.Tidal.Models;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Tidal.Models.Manager;

namespace OneApp.Sources.Tidal.Managers.Interfaces;

public interface ITidalUserPlaylistManager
{
    event EventHandler<AppMediaUserPlaylistCollectionChangedEventArgs> OnUserPlaylistCollectionChanged;
    Task<bool> DeleteUserPlaylistAsync(AppPlaylist contentItem);
    Task<bool> DeleteUserPlaylistTrackAsync(string playlistId, AppTrack contentItem);
}
