/*
 * Builds the Tidal album details page. During view initialization, header tags are added from the
 * album's release year, explicit flag and best audio quality, and then the album's tracks are
 * fetched and turned into cells. Those cells are shown either as one flat list or grouped by
 * volume, depending on how many distinct volume numbers the tracks carry. Favourite state is read
 * during load and changed through the Tidal favourite manager, which is reached through
 * MusicManager.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Extensions;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Factories.Media.Cells;
using OneApp.Interfaces;
using OneApp.PageModels.Music.Base;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Sources.Tidal.Retriever;
using OneApp.Strings;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;

namespace OneApp.PageModels.Music.Tidal;

public class TidalAlbumDetailsPageViewModel : AlbumDetailsArchetypePageViewmodelBase<AppTidalAlbum>
{
    /// <summary>
    /// Created once per page from the lazily resolved API, and used only to fetch this album's
    /// track list.
    /// </summary>
    private readonly TidalMediaContentRetriever _mediaContentRetriever;

    public TidalAlbumDetailsPageViewModel(IAppServices appServices, IAppManagers appManagers, Lazy<ITidalApi> tidalApi, INewMusicManager musicManager, Lazy<IMediaActionSheetManager> mediaSheetManager) : base(appServices, appManagers, musicManager, mediaSheetManager) 
    {
        _mediaContentRetriever = new TidalMediaContentRetriever(tidalApi);
    }
    
    /// <summary>
    /// Looked up through MusicManager on every access rather than being stored.
    /// </summary>
    private ITidalFavouriteManager FavouriteManager => MusicManager.TidalMusicManager.FavouriteManager;

    protected override Task<bool> AddItemToFavouritesAsync()
    {
        return FavouriteManager.SetItemAsFavouriteAsync(Album);
    }
    
    protected override Task<bool> RemoveItemFromFavouritesAsync()
    {
        return FavouriteManager.RemoveItemFromFavouritesAsync(Album);
    }

    protected override async Task OnDerivedViewInitializedAsync(AppTidalAlbum appAlbum)
    {
        // The tags are added before the awaited track fetch, so the header is filled in even if
        // the network call is slow or fails.
        HeaderTags.CreateAndAddTag($"{appAlbum.ReleaseYear}");

        if (appAlbum.IsExplicit)
        {
            HeaderTags.AddExplicitTag();
        }
        
        HeaderTags.AddAudioQualityTag(appAlbum.BestAudioQuality);
        
        await GetTracksAsync();
    }

    protected override Task OnDerivedLoadAsync()
    {
        // The favourite flag comes from the manager's lookup by Album.Id and is set before base
        // load runs.
        SetIsFavorite(FavouriteManager.IsFavourite(Album.Id));
        return base.OnDerivedLoadAsync();
    }

    /// <summary>
    /// Serves as the per-track more-action command: the tapped cell's data source is converted,
    /// with CollectionVM, into a music item cell, and the action sheet opens for it.
    /// </summary>
    protected override async void OnItemMoreAction(MediaListItemCellViewModelBase albumCellModel)
    {
        var musicModel = MainMediaItemCellFactory.ConvertCollectionDataSourceMusicItemCell(CollectionVM, albumCellModel.DataSource);

        await MediaSheetManager.OpenActionSheetAsync(musicModel);
    }

    private async Task GetTracksAsync()
    {
        var tracks = await _mediaContentRetriever.Details.GetTidalAlbumTracksAsync(Album.Id);

        var trackCells = MainMediaItemCellFactory.ConvertTracksToAlbumItemCells(tracks, new Command<AlbumTrackListItemCellViewModel>(ItemSelected), new Command<AlbumTrackListItemCellViewModel>(OnItemMoreAction));

        // Counts the distinct volume numbers. For example, volumes 1, 1, 2 give 2, so the tracks
        // are grouped; all volume 1 gives 1, and an empty list gives 0, so both of those show a
        // flat list.
        int distinctVolumes = tracks.Select(x => x.VolumeNumber).Distinct().Count();

        const int multipleVolumesCount = 2;

        if (distinctVolumes >= multipleVolumesCount)
        {
            SetGroupItems(trackCells);
        }
        else
        {
            SetItems(trackCells);
        }
    }

    private void SetGroupItems(List<AlbumTrackListItemCellViewModel> items)
    {
        // A cell whose data source is not an AppTrack falls under key 0 and appears in a group
        // labelled with 0. The groups keep the order in which each volume first appears.
        var groups = items.GroupBy(x => (x.DataSource as AppTrack)?.VolumeNumber ?? 0).Select(itemsGroup =>
        {
            var group = new MediaDetailsGroup($"{Unfinished.Tidal.DoNotTranslate("Volume")} {itemsGroup.Key}", 
                MediaDetailsGroupType.Tracks);
        
            group.AddRange(itemsGroup);
            return group;
        }).ToList();
        
        // The grouped flag is set before the groups are added on the UI thread, and the playback
        // state determinator loads only after the groups are in place.
        CollectionVM.AreItemsGrouped = true;
        CollectionVM.Groups.AddRangeOnUI(groups);
        ContentPlaybackStateDeterminator.Load();
    }
}
