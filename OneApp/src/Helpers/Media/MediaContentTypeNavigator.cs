/*
 * Opens the details page for a content item, dispatching first on the item's runtime type and then
 * on its content source to a method on the app's media navigation service. Only Deezer and Tidal
 * sources lead anywhere, and mixes navigate only for Tidal; other sources are silently ignored.
 * Unknown item types are logged as errors and produce no navigation.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Logging;
using OneApp.Sources.Shared.Models;
using OneApp.Utilities.Threading;

namespace OneApp.Helpers.Media
{
    public class MediaContentTypeNavigator
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("MediaContentTypeNavigator");

        private readonly IAppServices _appServices;

        public MediaContentTypeNavigator(IAppServices appServices)
        {
            _appServices = appServices;
        }

        /// <summary>
        /// Type patterns are tested in order, and the first match wins. The playlist case uses the
        /// Core.Models.Playback playlist type, so a playlist of another type falls to the default
        /// branch.
        /// </summary>
        public void GoToDetails<TAppItem>(TAppItem item)
            where TAppItem: IContentItem
        {
            switch (item)
            {
                case AppArtist artist:
                    GoToArtistDetails(artist);
                    break;
                case AppAlbum album:
                    GoToAlbumDetails(album);
                    break;
                case OneApp.Core.Models.Playback.AppPlaylist playlist:
                    GoToPlaylistDetails(playlist);
                    break;
                case AppMix mix:
                    GoToMixDetails(mix);
                    break;
                default:
                    // A null item passes the default branch and logs an empty type name.
                    _logger.Error($"Cannot to navigate to media of type {item?.GetType()}");
                    break;
            }
        }

        public void GoToArtistDetails(AppArtist artist)
        {
            // No default branch, so an artist from any other source produces no navigation and no
            // log.
            switch (artist.ContentSource)
            {
                case Core.Models.Content.ContentSource.Deezer:
                    _appServices.Navigation.Media.NavigateToDeezerArtistDetails(artist);
                    break;
                case Core.Models.Content.ContentSource.Tidal:
                    _appServices.Navigation.Media.NavigateToTidalArtistDetails(artist);
                    break;
            }
        }

        public void GoToAlbumDetails(AppAlbum album)
        {
            switch (album.ContentSource)
            {
                case Core.Models.Content.ContentSource.Deezer:
                    _appServices.Navigation.Media.NavigateToDeezerAlbumDetails(album);
                    break;
                case Core.Models.Content.ContentSource.Tidal:
                    _appServices.Navigation.Media.NavigateToTidalAlbumDetails(album);
                    break;
            }
        }

        public void GoToPlaylistDetails(OneApp.Core.Models.Playback.AppPlaylist playlist)
        {
            switch (playlist.ContentSource)
            {
                case Core.Models.Content.ContentSource.Deezer:
                    _appServices.Navigation.Media.NavigateToDeezerPlaylistDetails(playlist);
                    break;
                case Core.Models.Content.ContentSource.Tidal:
                    // On Tidal, playlists the current user created open a separate user-playlist
                    // page; all other Tidal playlists open the public page.
                    if (playlist.IsCreatedByCurrentUser)
                    {
                        _appServices.Navigation.Media.NavigateToTidalUserPlaylistDetails(playlist);
                    }
                    else
                    {
                        _appServices.Navigation.Media.NavigateToTidalPlaylistDetails(playlist);
                    }
                    break;
            }
        }

        public void GoToMixDetails(AppMix mix)
        {
            // Deezer has no mix details page here, so a Deezer mix is ignored.
            if (mix.ContentSource == Core.Models.Content.ContentSource.Tidal)
            {
                _appServices.Navigation.Media.NavigateToTidalMixDetails(mix);
            }
        }
    }
}
