/*
 * Opens app pages for media browsing, provider sign-in, collections, search and playlist editing
 * by pushing a page type through the inherited Push helper. Most methods pack their input into a
 * JSON string with System.Text.Json and store it under a fixed string key, so several pages can
 * share the same key name with different payload types. The detail-page methods are async void:
 * they first preload the item's large image, then build parameters and push. Some await the
 * preload, and some start it and push at once. Callers cannot await any of them, so they cannot
 * tell when the page has actually been pushed.
 */
using System.Text.Json;
using OneApp.Application.Interfaces.Services;
using OneApp.Core;
using OneApp.Pages.Media;
using OneApp.Pages.Media.Deezer;
using OneApp.Pages.Music;
using OneApp.Pages.Music.Deezer;
using OneApp.Pages.Music.Tidal;
using OneApp.Pages.Radio;
using OneApp.PageModels.Music;
using OneApp.Services.Navigation;
using static OneApp.Unfinished;
using OneApp.ViewModels.Media.Parameters;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Tidal.Models.Manager;
using FFImageLoading;
using OneApp.Core.Models.Playback;
using OneApp.Sources.Shared.Models;
using OneApp.Pages.Music.HomeMedia;

namespace OneApp.Services;

public class MediaNavigationService : NavigationServiceBase, IMediaNavigationService
{
    public void NavigateToMusic()
    {
        Push<MusicPage>(null, true, false);
    }

    public void NavigateToTidalTemporarySignIn()
    {
        Push<TidalTemporarySignInPage>();
    }

    public void NavigateToTidalSearch()
    {
        Push<TidalSearchPage>();
    }

    public void NavigateToTidalArtistBioPage(AppArtist artist)
    {
        // The whole artist object goes in as JSON under "ArtistParameterKey". The details, radio
        // and Deezer artist methods use the same key with the same payload shape.
        var parameters = CreateNavigationParameters("ArtistParameterKey",
            JsonSerializer.Serialize(artist));
        Push<TidalArtistBioPage>(parameters);
    }

    public void NavigateToMyCollectionTidal()
    {
        Push<TidalMyCollectionPage>();
    }

    public void NavigateToMyCollectionDeezer()
    {
        Push<DeezerMyCollectionPage>();
    }

    public void NavigateToSelectMusicProvider()
    {
        Push<SelectMusicProvidersPage>();
    }

    public void NavigateToTidalWelcome()
    {
        Push<TidalWelcomePage>();
    }

    public void NavigateToTidalAccount()
    {
        Push<TidalAccountPage>();
    }

    public void NavigateToEditorialCollection(AppCollection collection)
    {
        // Flattens the nested collection into one parameter object. Title comes from
        // Collection.Name and ContentIdOrPath from Collection.Path. The four data types and four
        // Has flags are copied one to one, so the page needs only this JSON and not the
        // AppCollection itself.
        var editorialCollectionNavigationParameter = new EditorialCollectionNavigationParameter
        {
            Title = collection.Collection.Name,
            ContentIdOrPath = collection.Collection.Path,
            ArtistsDataType = collection.ArtistDataType,
            PlaylistsDataType = collection.PlaylistDataType,
            AlbumsDataType = collection.AlbumDataType,
            TracksDataType = collection.TrackDataType,
            HasArtists = collection.Collection.HasArtists,
            HasPlaylists = collection.Collection.HasPlaylists,
            HasAlbums = collection.Collection.HasAlbums,
            HasTracks = collection.Collection.HasTracks
        };

        var parameters = CreateNavigationParameters("EditorialCollectionNavigationParameterKey",
            JsonSerializer.Serialize(editorialCollectionNavigationParameter));

        Push<EditorialCollectionPage>(parameters);
    }

    public void NavigateToMediaApiSeeMore(MediaDataTypesEnum seeMoreDataType, string title, string contentIdOrPath)
    {
        // Shares the "SeeMoreNavigationParameterKey" payload type with the search and
        // user-playlist methods below. Only the pushed page type differs between
        // NavigateToMediaApiSeeMore and NavigateToUserPlaylistMediaApiSeeMore.
        var seeMoreNavigationParameter = new SeeMoreNavigationParameter
        {
            MediaDataType = seeMoreDataType,
            Title = title,
            ContentIdOrPath = contentIdOrPath
        };

        var parameters = CreateNavigationParameters("SeeMoreNavigationParameterKey",
            JsonSerializer.Serialize(seeMoreNavigationParameter));
        Push<MediaApiSeeMorePage>(parameters);
    }

    public void NavigateToRadioSortingPage()
    {
        Push<RadioSortingPage>();
    }

    public void NavigateToUserPlaylistMediaApiSeeMore(MediaDataTypesEnum seeMoreDataType, string title,
        string contentIdOrPath)
    {
        var seeMoreNavigationParameter = new SeeMoreNavigationParameter
        {
            MediaDataType = seeMoreDataType,
            Title = title,
            ContentIdOrPath = contentIdOrPath
        };

        var parameters = CreateNavigationParameters("SeeMoreNavigationParameterKey",
            JsonSerializer.Serialize(seeMoreNavigationParameter));
        Push<UserPlaylistMediaApiSeeMorePage>(parameters);
    }

    //MediaMyCollection
    public void NavigateToMediaMyCollectionSeeMore(MediaDataTypesEnum mediaDataType)
    {
        // Only MediaDataType is set here. Title and ContentIdOrPath stay at their defaults in the
        // serialized JSON, because a my-collection list is chosen by data type alone.
        var seeMoreNavigationParameter = new SeeMoreNavigationParameter
        {
            MediaDataType = mediaDataType
        };

        var parameters = CreateNavigationParameters("SeeMoreNavigationParameterKey",
            JsonSerializer.Serialize(seeMoreNavigationParameter));
        Push<MediaMyCollectionSeeMorePage>(parameters);
    }

    public void NavigateToMediaPlaylistsMyCollectionSeeMore(MediaDataTypesEnum mediaDataType)
    {
        var seeMoreNavigationParameter = new SeeMoreNavigationParameter
        {
            MediaDataType = mediaDataType
        };

        var parameters = CreateNavigationParameters("SeeMoreNavigationParameterKey",
            JsonSerializer.Serialize(seeMoreNavigationParameter));
        Push<MediaMyCollectionPlaylistsSeeMorePage>(parameters);
    }

    //search media Api
    public void NavigateToMediaApiSearchPage(MediaDataTypesEnum seeMoreDataType, string title, string contentId)
    {
        var seeMoreNavigationParameter = new SeeMoreNavigationParameter
        {
            MediaDataType = seeMoreDataType,
            Title = title,
            ContentIdOrPath = contentId
        };

        var parameters = CreateNavigationParameters("SeeMoreNavigationParameterKey",
            JsonSerializer.Serialize(seeMoreNavigationParameter));
        Push<MediaApiSearchPage>(parameters);
    }

    public void NavigateToUserPlaylistMediaApiSearchPage(MediaDataTypesEnum seeMoreDataType, string title,
        string contentId)
    {
        var seeMoreNavigationParameter = new SeeMoreNavigationParameter
        {
            MediaDataType = seeMoreDataType,
            Title = title,
            ContentIdOrPath = contentId
        };

        var parameters = CreateNavigationParameters("SeeMoreNavigationParameterKey",
            JsonSerializer.Serialize(seeMoreNavigationParameter));
        Push<UserPlaylistMediaApiSearchPage>(parameters);
    }

    //search media MyCollection
    public void NavigateToMediaMyCollectionSearchPage(MediaDataTypesEnum mediaDataType)
    {
        var seeMoreNavigationParameter = new SeeMoreNavigationParameter
        {
            MediaDataType = mediaDataType,
        };

        var parameters = CreateNavigationParameters("SeeMoreNavigationParameterKey",
            JsonSerializer.Serialize(seeMoreNavigationParameter));
        Push<MediaMyCollectionSearchPage>(parameters);
    }

    public async void NavigateToTidalArtistDetails(AppArtist artist)
    {
        // The push waits for the image preload to finish. If the artist has no Image, the
        // null-conditional yields null, and PreloadImageUrlAsync then skips loading and the page
        // is pushed straight away.
        await PreloadImageUrlAsync(artist.Image?.LargeImageUrl);
        var parameters = CreateNavigationParameters("ArtistParameterKey",
            JsonSerializer.Serialize(artist));
        Push<TidalArtistDetailsPage>(parameters);
    }

    public async void NavigateToTidalAlbumDetails(AppAlbum album)
    {
        // album.Image is dereferenced without a null check, so it must be non-null. Only
        // LargeImageUrl itself may be null or empty, which skips the preload.
        await PreloadImageUrlAsync(album.Image.LargeImageUrl);
        var parameters = CreateNavigationParameters("AlbumParameterKey",
            JsonSerializer.Serialize(album));
        Push<TidalAlbumDetailsPage>(parameters);
    }

    public async void NavigateToTidalArtistRadioDetails(AppArtist artist)
    {
        // The preload task is discarded and not awaited. Parameters are built and the page is
        // pushed at once while the image loads in the background.
        var _ = PreloadImageUrlAsync(artist.Image?.LargeImageUrl);
        var parameters = CreateNavigationParameters("ArtistParameterKey",
            JsonSerializer.Serialize(artist));
        Push<TidalArtistRadioDetailsPage>(parameters);
    }

    public async void NavigateToTidalTrackRadioDetails(AppTrack track)
    {
        // If Album is null the whole expression is null and nothing is preloaded. If Album is set,
        // its Image must be non-null. As at 215, the push does not wait for the preload.
        var _ = PreloadImageUrlAsync(track.Album?.Image.LargeImageUrl);
        var parameters = CreateNavigationParameters("TrackParameterKey",
            JsonSerializer.Serialize(track));
        Push<TidalTrackRadioDetailsPage>(parameters);
    }

    public async void NavigateToTidalPlaylistDetails(AppPlaylist playlist)
    {
        // Same precondition as the album path: playlist.Image must exist, and the push waits for
        // the preload.
        await PreloadImageUrlAsync(playlist.Image.LargeImageUrl);
        var parameters = CreateNavigationParameters("PlaylistParameterKey",
            JsonSerializer.Serialize(playlist));
        Push<TidalPlaylistDetailsPage>(parameters);
    }

    public async void NavigateToTidalUserPlaylistDetails(AppPlaylist playlist)
    {
        await PreloadImageUrlAsync(playlist.Image.LargeImageUrl);
        var parameters = CreateNavigationParameters("PlaylistParameterKey",
            JsonSerializer.Serialize(playlist));
        Push<TidalUserPlaylistDetailsPage>(parameters);
    }

    public async void NavigateToTidalMixDetails(AppMix mix)
    {
        // mix.Image must be non-null. The push waits for the image to preload before the mix
        // details page opens.
        await PreloadImageUrlAsync(mix.Image.LargeImageUrl);
        var parameters = CreateNavigationParameters("MixParameterKey",
            JsonSerializer.Serialize(mix));
        Push<TidalMixDetailsPage>(parameters);
    }

    public async void NavigateToDeezerArtistDetails(AppArtist artist)
    {
        // Like the Tidal artist path, an artist without an image skips the preload.
        await PreloadImageUrlAsync(artist.Image?.LargeImageUrl);
        var parameters = CreateNavigationParameters("ArtistParameterKey",
            JsonSerializer.Serialize(artist));
        Push<DeezerArtistDetailsPage>(parameters);
    }

    public async void NavigateToDeezerAlbumDetails(AppAlbum album)
    {
        // Same as the Tidal album path but pushes the Deezer page. album.Image must be non-null.
        await PreloadImageUrlAsync(album.Image.LargeImageUrl);
        var parameters = CreateNavigationParameters("AlbumParameterKey",
            JsonSerializer.Serialize(album));
        Push<DeezerAlbumDetailsPage>(parameters);
    }

    public async void NavigateToDeezerPlaylistDetails(AppPlaylist playlist)
    {
        await PreloadImageUrlAsync(playlist.Image.LargeImageUrl);
        var parameters = CreateNavigationParameters("PlaylistParameterKey",
            JsonSerializer.Serialize(playlist));
        Push<DeezerPlaylistDetailsPage>(parameters);
    }

    //Create User Playlist
    public void NavigateToCreateUserPlaylist(string mediaContentId = "")
    {
        // The content id is passed as is, not JSON-encoded. With the default argument the page
        // receives an empty string under this key.
        var parameters = CreateNavigationParameters("MediaItemContentIdParameterKey",
            mediaContentId);

        Push<CreateUserPlaylistPage>(parameters);
    }

    //Playlist Description
    public void NavigateToPlaylistDescription(string playlistId)
    {
        var parameters = CreateNavigationParameters("PlaylistParameterKey",
            JsonSerializer.Serialize(playlistId));
        Push<PlaylistDescriptionPage>(parameters);
    }

    public void NavigateToRenamePlaylist(AppPlaylist playlist)
    {
        var parameters = CreateNavigationParameters("PlaylistParameterKey",
            JsonSerializer.Serialize(playlist));

        Push<RenameUserPlaylistPage>(parameters);
    }

    private async Task PreloadImageUrlAsync(string? imageUrl)
    {
        // Null or empty URLs skip loading, so every caller may pass a missing image safely and the
        // task still completes.
        if (!string.IsNullOrEmpty(imageUrl))
        {
            Unfinished.Tidal.FUTURE("Where to put stuff like this? To ensure a nice experience entering the page...");
            // Loads the URL through FFImageLoading's shared ImageService and waits for the
            // preload. This warms the image so the next page can show it as it opens.
            await ImageService.Instance.LoadUrl(imageUrl).PreloadAsync(ImageService.Instance);
        }
    }

    //Deezer Search Page
    public void NavigateToDeezerSearchPage()
    {
        Push<DeezerSearchPage>();
    }

    //DeezerEditorialCollection
    public void NavigateToDeezerEditorialCollection(string editorialId, string title)
    {
        // Builds the parameter dictionary directly with two raw string values, and no JSON. The
        // page reads the editorial id and title from separate keys.
        var parameters = new Dictionary<string, string>()
        {
            {"EditorialIdKey", editorialId},
            {"PageTitleKey", title}
        };
        Push<DeezerEditorialCollectionPage>(parameters);
    }

    //CachedMediaSeeMore
    public void NavigateToDeezerCachedMediaSeeMorePage(MediaDataTypesEnum seeMoreDataType, string title)
    {
        // ContentIdOrPath is left at its default. Cached see-more lists are picked by data type
        // and title only.
        var seeMoreNavigationParameter = new SeeMoreNavigationParameter
        {
            Title = title,
            MediaDataType = seeMoreDataType
        };

        var parameters = CreateNavigationParameters("SeeMoreNavigationParameterKey",
            JsonSerializer.Serialize(seeMoreNavigationParameter));
        Push<CachedMediaSeeMorePage>(parameters);
    }

    //See details
    public void NavigateToHomeMediaDetailsPage()
    {
        Push<HomeMediaBrowseSubviewPage>();
    }
}
