/*
 * Gives Tidal content retrievers lazy access to the API, along with helpers that turn paged API
 * results into lists of app models. Each helper returns an empty list when the result or its items
 * are null, and builds the mapped list at once rather than lazily.
 */
using OneApp.Core.Extensions;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OneApp.Sources.Tidal.Retriever
{
    public abstract class TidalMediaContentRetrieverBase
    {
        private readonly Lazy<ITidalApi> _tidalApi;

        #region Initialization
        public TidalMediaContentRetrieverBase(Lazy<ITidalApi> tidalApi)
        {
            _tidalApi = tidalApi;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The API is created on first access, not when the retriever is constructed.
        /// </summary>
        protected ITidalApi TidalApi => _tidalApi.Value;
        #endregion

        #region Methods

        #region Mapping
        /// <summary>
        /// Each playlist also receives the signed-in user's id, so it can work out its creator
        /// subtitle. The id is read once per item, and a null id becomes an empty string.
        /// </summary>
        protected IEnumerable<AppTidalPlaylist> ConvertToAppTidalPlaylists(AppPagingResult<Entities.TidalPlaylist> result)
            => result?.Items?.Select(x => new AppTidalPlaylist(x, TidalApi.Identity.UserId ?? string.Empty))?.ToList() ?? new List<AppTidalPlaylist>();

        protected IEnumerable<AppTidalArtist> ConvertToAppTidalArtists(AppPagingResult<Entities.TidalArtist> result)
            => result?.Items?.Select(x => new AppTidalArtist(x))?.ToList() ?? new List<AppTidalArtist>();

        protected IEnumerable<AppTidalAlbum> ConvertToAppTidalAlbums(AppPagingResult<Entities.TidalAlbum> result)
            => result?.Items?.Select(x => new AppTidalAlbum(x))?.ToList() ?? new List<AppTidalAlbum>();

        protected IEnumerable<AppTidalTrack> ConvertToAppTidalTracks(AppPagingResult<Entities.TidalTrack> result)
            => result?.Items?.Select(x => new AppTidalTrack(x))?.ToList() ?? new List<AppTidalTrack>();
        #endregion

        #endregion

    }
}
