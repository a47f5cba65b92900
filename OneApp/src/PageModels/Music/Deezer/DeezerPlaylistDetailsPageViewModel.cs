/*
 * Shows a Deezer playlist's detail page. On initialization it adds header tags for the track count
 * and a hidden explicit tag, sets the favorite state from the Deezer music manager, and then loads
 * the playlist's tracks from its tracks URL. From those tracks it adds a total-duration tag,
 * builds one list cell per track and shows the explicit tag if any track is explicit. Adding to
 * favorites, removing from favorites and the search-page navigation all act on the base class's
 * Playlist, and playlists the current user created report no favorite support.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Extensions;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Playback;
using OneApp.Factories.Media.Cells;
using OneApp.Interfaces;
using OneApp.PageModels.Music.Base;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Deezer.Retrievers;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;

namespace OneApp.PageModels.Music.Deezer;

public class DeezerPlaylistDetailsPageViewModel :
    PlaylistDetailsArchetypePageViewModelBase<AppDeezerPlaylist>
{
    private readonly DeezerMediaContentRetriever _mediaContentRetriever;
    private readonly IDeezerMusicManager _deezerMusicManager;

    public DeezerPlaylistDetailsPageViewModel(
        IAppServices appServices,
        IDeezerMusicManager deezerMusicManager,
        Lazy<IDeezerApi> deezerApi,
        IAppManagers appManagers,
        INewMusicManager musicManager,
        ISheetManager sheetManager,
        ITinyMessengerHub tinyMessengerHub,
        Lazy<IMediaActionSheetManager> mediaSheetManager)
        : base(appServices, appManagers, musicManager, sheetManager, tinyMessengerHub, mediaSheetManager)
    {
        _deezerMusicManager = deezerMusicManager;
        // The retriever receives the Lazy wrapper rather than its value, so this constructor does
        // not itself resolve the API.
        _mediaContentRetriever = new DeezerMediaContentRetriever(deezerApi);
    }

    protected override async Task OnDerivedViewInitializedAsync(AppDeezerPlaylist appPlaylist)
    {
        HeaderTags
            .CreateAndAddTag($"{appPlaylist.NumberOfTracks} {Strings.FeatureResources.HeaderLabelTracks}");
        // The tag is created hidden before any track is known, and the same instance goes to
        // GetTracksAsync, which decides whether it is shown.
        var explicitTag = HeaderTags.AddExplicitTag(false);
        explicitTag.IsVisible = false;

        var isFavorite = _deezerMusicManager.IsMediaFavorite(appPlaylist);

        SetIsFavorite(isFavorite);

        // Tracks load last, so the header tags and favorite state are already set while the
        // network fetch is pending.
        await GetTracksAsync(explicitTag);
    }

    protected override void NavigateToMediaDetailsSearchPage()
    {
        AppServices.Navigation.Media.NavigateToMediaApiSearchPage(
            MediaDataTypesEnum.DeezerPlaylists, Playlist.Title, Playlist.TracksUrl);
    }

    protected override Task<bool> AddItemToFavouritesAsync()
    {
        return _deezerMusicManager.AddMediaToFavoritesAsync(Playlist);
    }

    protected override Task<bool> RemoveItemFromFavouritesAsync()
    {
        return _deezerMusicManager.RemoveMediaFromFavoriteAsync(Playlist.Id);
    }

    protected override bool SupportsFavorites(AppDeezerPlaylist playlist)
    {
        return !playlist.IsCreatedByCurrentUser;
    }

    private async Task GetTracksAsync(TagViewModel explicitTag)
    {
        var tracks = await _mediaContentRetriever.GetDeezerTracksAsync(Playlist.TracksUrl);

        // Durations are summed over all tracks, for example 180 and 200 give 380. An empty list
        // sums to 0.
        AddDurationTagIfNeeded(tracks.Sum(x => x.Duration));

        var items = new List<MediaListItemCellViewModelBase>();
        foreach (var track in tracks)
        {
            // Each cell gets its own new Command instances, which route taps to ItemSelected and
            // more-actions to OnItemMoreAction.
            var item = MainMediaItemCellFactory.ConvertTrackToDeezerMusicItemCell(track, new Command<MediaListItemCellViewModelBase>(ItemSelected), new Command<MediaListItemCellViewModelBase>(OnItemMoreAction));
            items.Add(item);
        }

        // Any returns false for an empty list, so a playlist with no tracks keeps the tag hidden.
        explicitTag.IsVisible = tracks.Any(x => x.IsExplicit);

        // The list is handed over once, fully built, rather than item by item.
        SetItems(items);
    }
}
