/*
 * Holds a user's Tidal collection as four typed lists: playlists, artists, albums and tracks.
 * Subclasses supply the loaders that fill them. Each Get method checks the collection's matching
 * Has flag and calls its loader. It replaces the list only when the loader returns items, then
 * returns the list's current contents. TryLoadAllFromCollectionAsync runs all four concurrently.
 * Subclasses also pick the media data type each list is created with, and can use the shared
 * content retriever and the current user id.
 */
using OneApp.Core.Cloud.Services;
using OneApp.Core.Extensions;
using OneApp.Core.Logging;
using OneApp.Core.Models.Messaging;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Cloud.Requests.CollectionFavourites;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Retriever;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.Sources.Tidal.Models.Manager
{
    public abstract class AppCollection
    {
        private readonly Lazy<ITidalApi> _tidalApi;

        #region Properties
        
        /// <summary>
        /// These are read in the base constructor before any subclass constructor body runs, so
        /// implementations must return values that do not depend on subclass fields.
        /// </summary>
        public abstract MediaDataTypesEnum PlaylistDataType { get; }
        public abstract MediaDataTypesEnum ArtistDataType { get; }
        public abstract MediaDataTypesEnum AlbumDataType { get; }
        public abstract MediaDataTypesEnum TrackDataType { get; }
        #endregion 

        #region Initialization
        public AppCollection(Lazy<ITidalApi> tidalApi, TidalCollection collection)
        {
            _tidalApi = tidalApi;
            ContentRetriever = new TidalMediaContentRetriever(tidalApi);
            Collection = collection;

            Playlists = new CollectionList<AppTidalPlaylist>(PlaylistDataType);
            Artists = new CollectionList<AppTidalArtist>(ArtistDataType);
            Albums = new CollectionList<AppTidalAlbum>(AlbumDataType);
            Tracks = new CollectionList<AppTidalTrack>(TrackDataType);
        }
        #endregion

        #region Prooperties
        public TidalCollection Collection { get; }

        public CollectionList<AppTidalPlaylist> Playlists { get; }

        public CollectionList<AppTidalArtist> Artists { get; }

        public CollectionList<AppTidalAlbum> Albums { get; }

        public CollectionList<AppTidalTrack> Tracks { get; }

        /// <summary>
        /// This is true only when the collection has playlists and none of the other three kinds,
        /// for example a user with saved playlists but no artists, albums or tracks.
        /// </summary>
        public bool OnlyPlaylistsAvailable => Collection.HasPlaylists &&
                                              !Collection.HasArtists &&
                                              !Collection.HasAlbums &&
                                              !Collection.HasTracks;

        /// <summary>
        /// Reading this forces the lazy API to be created, and a missing user id becomes an empty
        /// string.
        /// </summary>
        protected string UserId => _tidalApi.Value.Identity.UserId?.ToString() ?? string.Empty;
        protected TidalMediaContentRetriever ContentRetriever { get; }
        #endregion

        #region Methods

        /// <summary>
        /// If any loader throws, WhenAll faults once all four tasks finish, and lists that were
        /// already filled keep their new items.
        /// </summary>
        public async Task TryLoadAllFromCollectionAsync()
        {
            await Task.WhenAll(GetPlaylistsAsync(), GetArtistsAsync(), GetAlbumsAsync(), GetTracksAsync());

        }

        /// <summary>
        /// When HasPlaylists is false, or the loader returns null or nothing, the previous Items
        /// come back unchanged rather than cleared.
        /// </summary>
        public async Task<List<AppTidalPlaylist>> GetPlaylistsAsync()
        {
            if (Collection.HasPlaylists)
            {
                var items = await LoadPlaylistsAsync();
                if (items?.Any() == true)
                {
                    Playlists.Items = items.ToList();
                }
            }

            return Playlists.Items;
        }

        public async Task<List<AppTidalArtist>> GetArtistsAsync()
        {
            if (Collection.HasArtists)
            {
                var items = await LoadArtistsAsync();
                if (items?.Any() == true)
                {
                    Artists.Items = items.ToList();
                }
            }

            return Artists.Items;
        }

        public async Task<List<AppTidalAlbum>> GetAlbumsAsync()
        {
            if (Collection.HasAlbums)
            {
                var items = await LoadAlbumsAsync();
                if (items?.Any() == true)
                {
                    Albums.Items = items.ToList();
                }
            }

            return Albums.Items;
        }

        public async Task<List<AppTidalTrack>> GetTracksAsync()
        {
            if (Collection.HasTracks)
            {
                var items = await LoadTracksAsync();
                if (items?.Any() == true)
                {
                    Tracks.Items = items.ToList();
                }
            }

            return Tracks.Items;
        }

        /// <summary>
        /// Loaders may return null or an empty sequence, and the Get methods treat both as no
        /// update.
        /// </summary>
        protected abstract Task<IEnumerable<AppTidalPlaylist>> LoadPlaylistsAsync();

        protected abstract Task<IEnumerable<AppTidalArtist>> LoadArtistsAsync();

        protected abstract Task<IEnumerable<AppTidalAlbum>> LoadAlbumsAsync();

        protected abstract Task<IEnumerable<AppTidalTrack>> LoadTracksAsync();

        #endregion
    }

}
