/*
 * Classifies media list kinds from the Tidal, Deezer and net radio sources. It maps each kind to a
 * localized section title and answers whether a kind is a collection, playlist, album or playable
 * item, or whether it may be sorted or played from "see more". Most public predicates are built
 * from a few private membership sets, so changing one set changes every predicate that uses it.
 */
using OneApp.Sources.Shared.Models;
using OneApp.Strings;

namespace OneApp.Application.Extensions;

public static class MediaDataTypes
{
    /// <summary>
    /// Several kinds share one title; for example TidalPageAlbums and DeezerPageRecommendedAlbums
    /// both use HeaderLabelAlbums. Any kind not listed, such as NetRadioDbRadioQueryStations, gets
    /// an empty string.
    /// </summary>
    public static string GetMediaDataTypeTitle(this MediaDataTypesEnum mediaDataType) => mediaDataType switch
    {
        MediaDataTypesEnum.TidalPageAlbums => FeatureResources.HeaderLabelAlbums,
        MediaDataTypesEnum.TidalPageArtists => FeatureResources.HeaderLabelArtists,
        MediaDataTypesEnum.TidalPagePlaylists => FeatureResources.HeaderLabelPlaylists,
        MediaDataTypesEnum.TidalPageMyMix => FeatureResources.GeneralMyMixesText,
        MediaDataTypesEnum.TidalPagePrilaTorCuratedPlaylists => FeatureResources.TidalMusicViewCuratedByPrilaTor,
        MediaDataTypesEnum.TidalPageTracks => FeatureResources.HeaderLabelTracks,
        MediaDataTypesEnum.TidalRoomEditorialMixes => FeatureResources.TidalEditorialMixes,
        MediaDataTypesEnum.TidalRoomArtist => FeatureResources.HeaderLabelArtists,
        MediaDataTypesEnum.TidalRoomEditorialMoodPlaylists => FeatureResources.TidalEditorialMoodPlaylists,
        MediaDataTypesEnum.TidalRoomEditorialGenrePlaylists => FeatureResources.TidalEditorialGenrePlaylists,

        MediaDataTypesEnum.DeezerPageChartTracks => FeatureResources.MusicHeaderChartTracks,
        MediaDataTypesEnum.DeezerPageChartPlaylists => FeatureResources.MusicHeaderChartPlaylists,
        MediaDataTypesEnum.DeezerPageRecommendedPlaylists => FeatureResources.MusicHeaderRecommendedPlaylists,
        MediaDataTypesEnum.DeezerPageRecommendedArtists => FeatureResources.MusicHeaderRecommendedArtists,
        MediaDataTypesEnum.DeezerPageRecommendedEditorialPicksAlbumTrack => FeatureResources.MusicHeaderEditorialPicks,
        MediaDataTypesEnum.DeezerPageRecommendedAlbums => FeatureResources.HeaderLabelAlbums,
        MediaDataTypesEnum.DeezerPageRecommendedNewReleasesAlbum => FeatureResources.HeaderLabelReleases,
        MediaDataTypesEnum.DeezerPageRecommendedEditorialPicks => FeatureResources.MusicHeaderEditorialPicks,
        MediaDataTypesEnum.DeezerPageSearchArtists => FeatureResources.HeaderLabelArtists,
        MediaDataTypesEnum.DeezerPageSearchPlaylists => FeatureResources.HeaderLabelPlaylists,
        MediaDataTypesEnum.DeezerPageSearchTracks => FeatureResources.HeaderLabelTracks,
        MediaDataTypesEnum.DeezerRecentlyPlayedFavoritesAlbums => FeatureResources.MusicHeaderFavoriteAlbums,
        MediaDataTypesEnum.DeezerRecentlyPlayedFavoritesArtists => FeatureResources.MusicHeaderFavoriteArtists,
        MediaDataTypesEnum.DeezerRecentlyPlayedPlaylists => FeatureResources.MusicHeaderFavoritePlaylists,
        MediaDataTypesEnum.DeezerRecentlyPlayedFavoritesTracks => FeatureResources.MusicHeaderFavoriteTracks,

        MediaDataTypesEnum.NetRadioDbRadioFavouritesStations => FeatureResources.NetRadioFavourites,
        MediaDataTypesEnum.NetRadioDbRadioNearMeStations => FeatureResources.RadioSearchLabelNearby,

        MediaDataTypesEnum.TidalPageSelectPlaylist => FeatureResources.TidalSelectPlaylist,

        _ => string.Empty,
    };

    /// <summary>
    /// True only for the four Tidal page kinds for tracks, albums, artists and playlists.
    /// </summary>
    public static bool IsMyCollection(this MediaDataTypesEnum mediaDataType)
    {
        return mediaDataType is MediaDataTypesEnum.TidalPageTracks or
            MediaDataTypesEnum.TidalPageAlbums or
            MediaDataTypesEnum.TidalPageArtists or
            MediaDataTypesEnum.TidalPagePlaylists;
    }

    /// <summary>
    /// True for the five Deezer track kinds and for TidalPageTracks. The other Tidal track kinds in
    /// IsTidalTracks return false here.
    /// </summary>
    public static bool CanPlaySeeMoreContent(this MediaDataTypesEnum mediaDataType)
    {
        if (IsDeezerTracks(mediaDataType) || mediaDataType == MediaDataTypesEnum.TidalPageTracks)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sorting playlists is limited to the Tidal playlist set, so every Deezer playlist kind
    /// returns false.
    /// </summary>
    public static bool CanSortPlaylists(this MediaDataTypesEnum mediaDataType)
    {
        return IsTidalPlaylists(mediaDataType);
    }

    /// <summary>
    /// Adds the Tidal artist, album and track pages and the four Deezer recently-played favorites
    /// kinds to the Tidal playlist set.
    /// </summary>
    public static bool CanSortMusicMyCollectionData(this MediaDataTypesEnum mediaDataType)
    {
        return IsTidalPlaylists(mediaDataType) ||
               mediaDataType is MediaDataTypesEnum.TidalPageArtists
                or MediaDataTypesEnum.TidalPageAlbums
                or MediaDataTypesEnum.TidalPageTracks
                or MediaDataTypesEnum.DeezerRecentlyPlayedFavoritesAlbums
                or MediaDataTypesEnum.DeezerRecentlyPlayedFavoritesArtists
                or MediaDataTypesEnum.DeezerRecentlyPlayedPlaylists
                or MediaDataTypesEnum.DeezerRecentlyPlayedFavoritesTracks;
    }

    /// <summary>
    /// Union of the Tidal and Deezer playlist sets. DeezerPageSearchPlaylists is in neither set, so
    /// it returns false.
    /// </summary>
    public static bool IsPlaylists(this MediaDataTypesEnum mediaDataType)
    {
        if (IsTidalPlaylists(mediaDataType))
        {
            return true;
        }

        if (IsDeezerPlaylists(mediaDataType))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Union of the Tidal track, Deezer track and radio sets. NetRadioDbRadioQueryStations, for
    /// example, is playable even though it has no title.
    /// </summary>
    public static bool IsPlayableMedia(this MediaDataTypesEnum mediaDataType)
    {
        return (IsTidalTracks(mediaDataType) || IsDeezerTracks(mediaDataType) || IsRadios(mediaDataType));
    }

    /// <summary>
    /// Private helper with no access modifier. TidalPageTracks belongs both here and to the "my
    /// collection" kinds.
    /// </summary>
    static bool IsTidalTracks(this MediaDataTypesEnum mediaDataType)
    {
        return mediaDataType switch
        {
            MediaDataTypesEnum.TidalPageTracks or
            MediaDataTypesEnum.TidalRoomSingleRecommendedAlbum or
            MediaDataTypesEnum.TidalRoomEditorialPicksAlbum or
            MediaDataTypesEnum.TidalRoomFullAlbumTracklistSingleTrack or
            MediaDataTypesEnum.BackwardCompatibilityTrack or
            MediaDataTypesEnum.TidalTopTracksAlbum or
            MediaDataTypesEnum.TidalDotDotDotItem or
            MediaDataTypesEnum.TidalEditorialTrack or
            MediaDataTypesEnum.TidalSearchTrackItem or
            MediaDataTypesEnum.TidalFavoriteItem or
            MediaDataTypesEnum.TidalMixTrack => true,
            _ => false
        };
    }

    /// <summary>
    /// The Deezer track kinds, including the backward-compatibility kind and the recently-played
    /// favorites tracks.
    /// </summary>
    static bool IsDeezerTracks(this MediaDataTypesEnum mediaDataType)
    {
        return mediaDataType is MediaDataTypesEnum.BackwardCompatibilityDeezer or
            MediaDataTypesEnum.DeezerRecentlyPlayedTrack or
            MediaDataTypesEnum.DeezerPageChartTracks or
            MediaDataTypesEnum.DeezerPageSearchTracks or
            MediaDataTypesEnum.DeezerRecentlyPlayedFavoritesTracks;
    }

    /// <summary>
    /// All three net radio station kinds count as radio, and only two of them have a title in
    /// GetMediaDataTypeTitle.
    /// </summary>
    static bool IsRadios(this MediaDataTypesEnum mediaDataType)
    {
        return mediaDataType is MediaDataTypesEnum.NetRadioDbRadioFavouritesStations or
            MediaDataTypesEnum.NetRadioDbRadioNearMeStations or
            MediaDataTypesEnum.NetRadioDbRadioQueryStations;
    }

    /// <summary>
    /// TidalPageSelectPlaylist and TidalFavoriteTracksPlaylist count as playlists here, so they are
    /// also sortable and count as playlists in IsPlaylists.
    /// </summary>
    public static bool IsTidalPlaylists(this MediaDataTypesEnum mediaDataType)
    {
        return mediaDataType is MediaDataTypesEnum.TidalPagePlaylists
            or MediaDataTypesEnum.TidalPageSelectPlaylist
            or MediaDataTypesEnum.TidalPagePlaylistsItem
            or MediaDataTypesEnum.TidalRoomEditorialMoodPlaylists
            or MediaDataTypesEnum.TidalRoomEditorialGenrePlaylists
            or MediaDataTypesEnum.TidalFavoriteTracksPlaylist;
    }

    /// <summary>
    /// Album kinds across Tidal pages, favorites, search results and artist albums.
    /// </summary>
    public static bool IsTidalAlbum(this MediaDataTypesEnum mediaDataType)
    {
        return mediaDataType is MediaDataTypesEnum.TidalPageAlbums
            or MediaDataTypesEnum.TidalPageAlbumsItem
            or MediaDataTypesEnum.TidalFavoriteAlbum
            or MediaDataTypesEnum.TidalSearchAlbumItem
            or MediaDataTypesEnum.TidalArtistAlbum;
    }

    /// <summary>
    /// Exactly two kinds count: the Deezer favorites tracks and the Tidal tracks page.
    /// </summary>
    public static bool IsTidalOrDeezerFavoriteTracks(this MediaDataTypesEnum mediaDataType)
    {
        return mediaDataType is MediaDataTypesEnum.DeezerRecentlyPlayedFavoritesTracks or
            MediaDataTypesEnum.TidalPageTracks;
    }

    /// <summary>
    /// Covers the chart, recommended and recently-played Deezer playlist kinds, but not the search
    /// kind.
    /// </summary>
    public static bool IsDeezerPlaylists(this MediaDataTypesEnum mediaDataType)
    {
        return mediaDataType is MediaDataTypesEnum.DeezerPageChartPlaylists or
            MediaDataTypesEnum.DeezerPageRecommendedPlaylists or
            MediaDataTypesEnum.DeezerRecentlyPlayedPlaylists;
    }
}
