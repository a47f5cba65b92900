/*
 * Builds the Tidal artist details page. The header shows the artist's large image, or initials
 * from the name when there is no image URL. Four sections are then fetched at the same time: top
 * tracks, albums, singles and compilations. Each section is a group capped at five cells, with a
 * visible "view all" button that navigates to a full list keyed by a MediaDataTypesEnum value, the
 * artist name and the artist id. Favourite state is read during load and changed through the Tidal
 * favourite manager, which is reached through MusicManager.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.FontImage;
using OneApp.Factories.Media.Cells;
using OneApp.Interfaces;
using OneApp.PageModels.Music.Base;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Sources.Tidal.Retriever;
using OneApp.Strings;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;

namespace OneApp.PageModels.Music.Tidal;

public class TidalArtistDetailsPageViewModel : ArtistDetailsArchetypePageViewModelBase<AppTidalArtist>
{
    /// <summary>
    /// Created once per page from the lazily resolved API; each of the four section fetchers shares
    /// it.
    /// </summary>
    private readonly TidalMediaContentRetriever _mediaContentRetriever;

    public TidalArtistDetailsPageViewModel(IAppServices appServices, IAppManagers appManagers, Lazy<ITidalApi> tidalApi, INewMusicManager musicManager, Lazy<IMediaActionSheetManager> mediaSheetManager) : base(appServices, appManagers, musicManager, mediaSheetManager)
    {
        _mediaContentRetriever = new TidalMediaContentRetriever(tidalApi);
        Unfinished.Tidal.FUTURE("It would be nice to have one interface for the favourite manager shared between the Deezer one and the Tidal one");
    }
    
    private ITidalFavouriteManager FavouriteManager => MusicManager.TidalMusicManager.FavouriteManager;

    protected override void NavigateToMediaDetailsSearchPage()
    {
    }

    protected override Task<bool> AddItemToFavouritesAsync()
    {
        return FavouriteManager.SetItemAsFavouriteAsync(Artist);
    }
    
    protected override Task<bool> RemoveItemFromFavouritesAsync()
    {
        return FavouriteManager.RemoveItemFromFavouritesAsync(Artist);
    }

    protected override async Task OnDerivedViewInitializedAsync(AppTidalArtist appArtist)
    {
        // Initials are computed only when the large image URL is null or empty, which includes the
        // case where Image itself is null; otherwise they stay empty.
        string initials = string.Empty;

        if (string.IsNullOrEmpty(appArtist.Image?.LargeImageUrl))
        {
            initials = appArtist.Name.GetInitialsFromName();
        }
        
        SetHeaderInfo(appArtist.Image?.LargeImageUrl, appArtist.Name, string.Empty, initials);
        
        await GetArtistDataAsync();
    }

    protected override Task OnDerivedLoadAsync()
    {
        // Looked up by Artist.Id and applied before base load runs.
        bool isFavorite = FavouriteManager.IsFavourite(Artist.Id);
        
        SetIsFavorite(isFavorite);

        return base.OnDerivedLoadAsync();
    }

    private async Task GetArtistDataAsync()
    {
        // All four requests start before any await, so they run concurrently. If any one of them
        // faults, the awaited WhenAll throws and SetGroupItems is never reached, so no section is
        // shown.
        var getTracksTask = GetArtistTrackAsync();
        var getAlbumsTask = GetArtistAlbumsAsync();
        var getSinglesTask = GetArtistSinglesAsync();
        var getCompilationTracks = GetArtistCompilationsAsync();
        
        await Task.WhenAll(getTracksTask, getAlbumsTask, getSinglesTask, getCompilationTracks);

        // Reading Result here does not block, because WhenAll has already completed every task.
        var tracks = getTracksTask.Result;
        var albums = getAlbumsTask.Result;
        var singles = getSinglesTask.Result;
        var compilations = getCompilationTracks.Result;

        // The list fixes the on-page section order: tracks, albums, singles, compilations. A
        // section whose fetch returns nothing is still added as an empty group.
        var groups = new List<MediaDetailsGroup>
        {
            tracks,
            albums,
            singles,
            compilations
        };
            
        SetGroupItems(groups);
    }

    private async Task<MediaDetailsGroup> GetArtistTrackAsync()
    {
        var tracks = await _mediaContentRetriever.Details.GetTidalArtistTopTracksAsync(Artist.Id, false);
            
        var group = new MediaDetailsGroup(FeatureResources.MusicHeaderChartTracks, MediaDetailsGroupType.Tracks);
            
        group.GroupHeaderVM.SeeAllButtonVM.Text = FeatureResources.GeneralViewAll;
        group.GroupHeaderVM.SeeAllButtonVM.Command = new Command(SeeMoreTracks);
        group.GroupHeaderVM.SeeAllButtonVM.IsVisible = true;

        // Take(5) limits the preview to five cells, and the full list is reached through
        // SeeMoreTracks. Each cell gets ItemSelected for taps and OnItemMoreAction for its more
        // button.
        group.AddRange(tracks.Take(5).Select(x => MainMediaItemCellFactory.ListCellFactory.ConvertTrackToListItemCell(x, new Command<MediaListItemCellViewModelBase>(ItemSelected), new Command<MediaListItemCellViewModelBase>(OnItemMoreAction))));

        return group;
    }

    /// <summary>
    /// Opens the full top-tracks list for this artist, keyed by ArtistTracks, the artist name and
    /// the artist id.
    /// </summary>
    private void SeeMoreTracks()
    {
        AppServices.Navigation.Media.NavigateToMediaApiSeeMore(MediaDataTypesEnum.ArtistTracks, Artist.Name, Artist.Id);
    }

    private async Task<MediaDetailsGroup> GetArtistAlbumsAsync()
    {
        var albums = await _mediaContentRetriever.Details.GetTidalArtistAlbumsAsync(Artist.Id, false);
            
        var group = new MediaDetailsGroup(FeatureResources.HeaderLabelAlbums, MediaDetailsGroupType.Albums);
            
        group.GroupHeaderVM.SeeAllButtonVM.Text = FeatureResources.GeneralViewAll;
        group.GroupHeaderVM.SeeAllButtonVM.Command = new Command(SeeMoreAlbums);
        group.GroupHeaderVM.SeeAllButtonVM.IsVisible = true;
            
        group.AddRange(albums.Take(5).Select(x => MainMediaItemCellFactory.ListCellFactory.ConvertAlbumToListItemCell(x, new Command<MediaListItemCellViewModelBase>(ItemSelected), new Command<MediaListItemCellViewModelBase>(OnItemMoreAction))));

        return group;
    }

    private async Task<MediaDetailsGroup> GetArtistSinglesAsync()
    {
        var tracks = await _mediaContentRetriever.Details.GetTidalArtistSinglesAsync(Artist.Id, false);
        
        var group = new MediaDetailsGroup(FeatureResources.HeaderLabelSingles, MediaDetailsGroupType.Singles);
            
        group.GroupHeaderVM.SeeAllButtonVM.Text = FeatureResources.GeneralViewAll;
        group.GroupHeaderVM.SeeAllButtonVM.Command = new Command(SeeMoreSingleTracks);
        group.GroupHeaderVM.SeeAllButtonVM.IsVisible = true;

        // Singles are built with the album cell conversion, the same as albums and compilations.
        group.AddRange(tracks.Take(5).Select(x => MainMediaItemCellFactory.ListCellFactory.ConvertAlbumToListItemCell(x, new Command<MediaListItemCellViewModelBase>(ItemSelected), new Command<MediaListItemCellViewModelBase>(OnItemMoreAction))));

        return group;
    }

    private async Task<MediaDetailsGroup> GetArtistCompilationsAsync()
    {
        // A count of 5 is passed to the request, and the result is still capped by Take(5) below.
        var tracks = await _mediaContentRetriever.Details.GetTidalArtistCompilationsAsync(Artist.Id, false, 5);
        
        var group = new MediaDetailsGroup(FeatureResources.HeaderLabelCompilations, MediaDetailsGroupType.Compilations);
            
        group.GroupHeaderVM.SeeAllButtonVM.Text = FeatureResources.GeneralViewAll;
        group.GroupHeaderVM.SeeAllButtonVM.Command = new Command(SeeMoreCompilations);
        group.GroupHeaderVM.SeeAllButtonVM.IsVisible = true;

        group.AddRange(tracks.Take(5).Select(x => MainMediaItemCellFactory.ListCellFactory.ConvertAlbumToListItemCell(x, new Command<MediaListItemCellViewModelBase>(ItemSelected), new Command<MediaListItemCellViewModelBase>(OnItemMoreAction))));

        return group;
    }

    /// <summary>
    /// The three navigation handlers below differ only in the MediaDataTypesEnum value they pass
    /// along with the artist name and id.
    /// </summary>
    private void SeeMoreAlbums()
    {
        AppServices.Navigation.Media.NavigateToMediaApiSeeMore(MediaDataTypesEnum.ArtistAlbums, Artist.Name, Artist.Id);
    }

    private void SeeMoreSingleTracks()
    {
        AppServices.Navigation.Media.NavigateToMediaApiSeeMore(MediaDataTypesEnum.ArtistSingles, Artist.Name, Artist.Id);
    }

    private void SeeMoreCompilations()
    {
        AppServices.Navigation.Media.NavigateToMediaApiSeeMore(MediaDataTypesEnum.ArtistCompilations, Artist.Name, Artist.Id);
    }
}
