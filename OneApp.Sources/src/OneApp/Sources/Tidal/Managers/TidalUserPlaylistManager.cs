/*
 * Deletes TIDAL user playlists and single playlist tracks through the API. On success it raises
 * OnUserPlaylistCollectionChanged with the removed item so listeners can update. Playlist deletion
 * also shows a success or failure notification; track removal shows none.
 */
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Logging;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Models.Manager;
using OneApp.Strings;

namespace OneApp.Sources.Tidal.Managers
{
    public class TidalUserPlaylistManager : ITidalUserPlaylistManager
    {
        private readonly Lazy<ITidalApi> _tidalApi;
        private readonly IAppManagers _appManagers;

        public TidalUserPlaylistManager(Lazy<ITidalApi> tidalApi, IAppManagers appManagers)
        {
            _tidalApi = tidalApi;
            _appManagers = appManagers;
        }
        public event EventHandler<AppMediaUserPlaylistCollectionChangedEventArgs>? OnUserPlaylistCollectionChanged;


        public async Task<bool> DeleteUserPlaylistAsync(AppPlaylist contentItem)
        {
            var result = await _tidalApi.Value.UserPlaylists.DeletePlaylistAsync(contentItem.Id);
            // On failure no event is raised; only the failure notification is shown.
            if (result)
            {
                OnUserPlaylistCollectionChanged?.Invoke(this, new AppMediaUserPlaylistCollectionChangedEventArgs(contentItem));
                _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralPlaylistDeleted));
            }
            else
            {
                _appManagers.NotificationManager.ShowNotification(
                    new NotificationMessage(FeatureResources.GeneralFailedToDeletePlaylist, NotificationType.Failure));
            }

            return result;
        }

        public async Task<bool> DeleteUserPlaylistTrackAsync(string playlistId, AppTrack contentItem)
        {
            // Only an AppTidalTrack can be removed, because removal uses the track's position in
            // the playlist rather than its id. Any other AppTrack returns false without calling
            // the API.
            if (contentItem is AppTidalTrack tidalTrack)
            {
                // The index is sent as a string built from PlaylistIndexIfAny.
                var result = await _tidalApi.Value.UserPlaylists.RemoveTrackWithIndexFromUserPlaylistAsync(playlistId, tidalTrack.PlaylistIndexIfAny.ToString());
                if (result)
                {
                    OnUserPlaylistCollectionChanged?.Invoke(this, new AppMediaUserPlaylistCollectionChangedEventArgs(contentItem));
                }
                return result;

            }
            return false;
        }
    }
}
