namespace OneApp.Sources.Shared.Models
{
    /// <summary>
    /// Says which source and kind of list a set of media items comes from.
    /// </summary>
    public enum MediaDataTypesEnum
    {
        /// <summary>
        /// Unknown is 0, so a value that was never set reads as Unknown.
        /// </summary>
        Unknown,
        /// <summary>
        /// For items that do not belong to any list kind.
        /// </summary>
        NotApplicable,

        /// <summary>
        /// Values are numbered by position. Adding or reordering members shifts every value after
        /// them, which matters if values are stored or compared as numbers.
        /// </summary>
        DeezerArtistTopTracks,
        DeezerArtistAlbums,
        DeezerArtistRelatedArtists,

        TidalArtistTopTracks,
        TidalArtistAlbums,
        TidalArtist,
        TidalAlbumTracks,
        TidalPlaylistTracks,
        TidalMixTracks,
        TidalTrackRadioTracks,
        TidalArtistRadioTracks,

        TidalMyCollectionTracks,
        TidalMyCollectionPlaylists,
        TidalMyCollectionMixes,
        TidalMyCollectionAlbums,
        TidalMyCollectionArtists,
        TidalUserPlaylists,
        TidalMyCollectionPRILATORPlaylists,
        TidalArtistSinglesTracks,
        TidalArtistCompilations,
        /// <summary>
        /// Tidal editorial lists, grouped by mood, genre, rising and featured.
        /// </summary>
        TidalEditorialMixes,
        TidalEditorialMoodPlaylists,
        TidalEditorialMoodArtists,
        TidalEditorialMoodAlbums,
        TidalEditorialMoodTracks,
        TidalEditorialGenrePlaylists,
        TidalEditorialGenreArtists,
        TidalEditorialGenreAlbums,
        TidalEditorialGenreTracks,
        TidalEditorialRisingPlaylists,
        TidalEditorialRisingArtists,
        TidalEditorialRisingAlbums,
        TidalEditorialRisingTracks,
        TidalEditorialFeaturedPlaylists,
        TidalEditorialFeaturedArtists,
        TidalEditorialFeaturedAlbums,
        TidalEditorialFeaturedTracks,
        /// <summary>
        /// Deezer favourites, recommendations, charts and editorial lists.
        /// </summary>
        DeezerFavoriteArtist,
        DeezerFavoriteAlbum,
        DeezerFavoriteTrack,
        DeezerFavoritePlaylist,
        DeezerRecommendedTrack,
        DeezerRecommendedAlbum,
        DeezerRecommendedPlaylist,
        DeezerRecommendedArtist,
        DeezerChartTrack,
        DeezerChartArtist,
        DeezerChartPlaylist,
        DeezerChartAlbum,
        DeezerEditorial,
        DeezerEditorialCharts,
        DeezerEditorialGenrePlaylists,
        DeezerEditorialGenreArtists,
        DeezerEditorialGenreAlbums,
        DeezerEditorialGenreTracks,
        DeezerEditorialGenreAlbumsSelections,
        DeezerEditorialGenreAlbumsReleases,

        DeezerPlaylistTracks,
        DeezerAlbumTracks,

        /// <summary>
        /// Lists from home media servers.
        /// </summary>
        DlnaFolder,
        DlnaTrack,

        /// <summary>
        /// Internet radio categories.
        /// </summary>
        RadioNearby,
        RadioFavorites,
        RadioMusic,
        RadioTalk,
        RadioSports,
        RadioPodcast,
        RadioPopular,
        RadioBest,
        RadioWorld,

        LocalMusicFolder,
        LocalMusicTrack,

        /// <summary>
        /// Listed separately from the Radio values near the top.
        /// </summary>
        NetRadioFavorites,
        NetRadioNearby,
        NetRadioRecent
    }
}
