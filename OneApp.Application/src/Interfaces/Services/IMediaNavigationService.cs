/*
 * Declares the music-area navigation entry points, each taking the user to one media page. That
 * page is either fixed, or built for an album, artist, track, playlist, mix or collection passed
 * in. Tidal and Deezer detail and collection pages have provider-named methods, while see-more and
 * search pages are picked by a MediaDataTypesEnum plus a title and, for some, a content id. Every
 * method returns void, so callers get no result or completion signal back from navigating.
 */
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Models.Manager;

namespace OneApp.Application.Interfaces.Services;

public interface IMediaNavigationService
{
    void NavigateToMusic();

    void NavigateToTidalTemporarySignIn();

    void NavigateToSelectMusicProvider();

    void NavigateToTidalWelcome();

    void NavigateToTidalAccount();

    void NavigateToMyCollectionTidal();

    void NavigateToMyCollectionDeezer();

    void NavigateToTidalAlbumDetails(AppAlbum album);

    void NavigateToTidalArtistDetails(AppArtist artist);

    void NavigateToTidalTrackRadioDetails(AppTrack track);

    void NavigateToTidalArtistRadioDetails(AppArtist artist);

    void NavigateToTidalPlaylistDetails(AppPlaylist playlist);

    void NavigateToTidalUserPlaylistDetails(AppPlaylist playlist);

    void NavigateToTidalMixDetails(AppMix playlist);

    void NavigateToTidalArtistBioPage(AppArtist artist);

    void NavigateToTidalSearch();

    /// <summary>
    /// contentId may be left out here, whereas the matching search-page method below requires it.
    /// </summary>
    void NavigateToMediaApiSeeMore(MediaDataTypesEnum mediaDataType, string title, string contentId = "");

    void NavigateToMediaMyCollectionSeeMore(MediaDataTypesEnum mediaDataType);

    void NavigateToMediaApiSearchPage(MediaDataTypesEnum retrievingDataType, string title, string contentId);

    void NavigateToUserPlaylistMediaApiSearchPage(MediaDataTypesEnum seeMoreDataType, string title, string contentId);

    /// <summary>
    /// Unlike the user-playlist search page above, this takes contentIdOrPath as its third argument
    /// rather than contentId.
    /// </summary>
    void NavigateToUserPlaylistMediaApiSeeMore(MediaDataTypesEnum seeMoreDataType, string title, string contentIdOrPath);

    void NavigateToMediaPlaylistsMyCollectionSeeMore(MediaDataTypesEnum mediaDataType);

    void NavigateToEditorialCollection(AppCollection collection);

    /// <summary>
    /// Deezer editorial collections are opened by id and title, while the provider-neutral
    /// editorial method takes a whole AppCollection.
    /// </summary>
    void NavigateToDeezerEditorialCollection(string editorialId, string title);

    void NavigateToDeezerCachedMediaSeeMorePage(MediaDataTypesEnum seeMoreDataType, string title);

    void NavigateToMediaMyCollectionSearchPage(MediaDataTypesEnum mediaDataType);

    void NavigateToDeezerAlbumDetails(AppAlbum album);

    void NavigateToDeezerArtistDetails(AppArtist artist);

    void NavigateToDeezerPlaylistDetails(AppPlaylist playlist);

    /// <summary>
    /// Can be called with no argument to open playlist creation without any media content id.
    /// </summary>
    void NavigateToCreateUserPlaylist(string mediaContentId = "");

    void NavigateToPlaylistDescription(string playlistId);

    void NavigateToRenamePlaylist(AppPlaylist playlist);

    void NavigateToRadioSortingPage();

    void NavigateToDeezerSearchPage();

    void NavigateToHomeMediaDetailsPage();
}
