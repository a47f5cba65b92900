/*
 * Fills a "see more" page with content items fetched from a media API and shows them either as
 * list cells or as grid cells. The layout is fixed when the view is initialised, from whether the
 * data type is playable media, and GetMediaItemsAsync builds its cells in that layout. Tapping a
 * list cell plays it through the content executor together with every item on the page, tapping a
 * grid cell goes to a MediaItemSelector, and the "more" button of either opens the media action
 * sheet. Derived pages can drop items by content id, which this class never does for recently
 * played lists.
 */
using OneApp.Sources.Shared.Models;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Application.Extensions;
using OneApp.Factories.Media.Cells;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.ViewModels.Media.Parameters;
using OneApp.Interfaces;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces.Playback;
using OneApp.ViewModels.Media;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Radio.Clients;
using OneApp.Helpers.Media;

namespace OneApp.PageModels.Media;

public class MediaApiSeeMorePageModel : MediaSeeMorePageModelBase
{
    private readonly IMediaActionSheetManager _mediaSheetManager;
    private readonly MediaItemSelector _mediaItemSelector;

    public MediaApiSeeMorePageModel(
        IAppServices appServices,
        IAppManagers appManagers,
        INewMusicManager musicManager,
        ISheetManager sheetManager,
        IMediaActionSheetManager mediaActionSheetManager,
        Lazy<IDeezerApi> deezerApi,
        Lazy<ITidalApi> tidalApi,
        Lazy<INetRadioClient> netRadioClient) 
        : base(appServices, appManagers, musicManager, sheetManager, deezerApi, tidalApi, netRadioClient)
    {
        _mediaSheetManager = mediaActionSheetManager;
        // The grid cells use this selector for taps, while the list cells use MediaItemSelected
        // below.
        _mediaItemSelector = new MediaItemSelector(appServices, appManagers, musicManager);
    }

    protected override Task OnDerivedViewInitializedAsync(SeeMoreNavigationParameter parameters)
    {
        ShowAsList = DataType.IsPlayableMedia();
        return Task.CompletedTask;
    }

    protected override async Task<List<MediaItemViewModelBase>> GetMediaItemsAsync()
    {
        // The loading scope is disposed only after the awaited fetch finishes and the cells are
        // built, so the loader stays up for the whole request.
        using (PageLoader.CreateLoadingScope())
        {
            var items = await MediaContentRetriever.GetItemsFromApiAsync(DataType, ContentId, shouldGetAllTracks: true);

            // ToList builds all cells at once, so each cell gets its command objects here instead
            // of when it is enumerated later.
            return ShowAsList ? CreateListItems(items).ToList() : CreateGridItems(items).ToList();
        }
    }

    protected override bool SupportsSorting()
    {
        return DataType.CanSortPlaylists();
    }

    protected override void GoToSearch()
    {
        AppServices.Navigation.Media.NavigateToMediaApiSearchPage(DataType, PageTitle, ContentId);
    }

    protected void RemoveContentItemFromMediaItems(string contentId)
    {
        // Recently played lists keep every entry, so removals are ignored for them.
        if (DataType == MediaDataTypesEnum.RecentlyPlayed)
            return;

        // Only the first item whose Id matches is removed; any duplicate entries stay.
        var mediaItem = MediaItems.FirstOrDefault(x => contentId == x.Id);
        if (mediaItem is not null)
        {
            MediaItems.Remove(mediaItem);
        }
    }

    protected virtual void MediaItemSelected(MediaListItemCellViewModelBase mediaListItemCellViewModelBase)
    {
        // The whole page is handed over as a track sequence, and Cast is deferred, so each
        // DataSource is cast to ITrack only when the executor enumerates it.
        var showTrackPlaySelector = MediaItems.Select(x => x.DataSource).Cast<ITrack>();
        MediaSeeMoreContentExecutor?.PlayMediaItem(mediaListItemCellViewModelBase, ContentId ?? string.Empty, showTrackPlaySelector);
    }

    protected async void ItemMoreSelected(MediaItemViewModelBase item)
    {
        await _mediaSheetManager.OpenActionSheetAsync(item);
    }

    private IEnumerable<MediaItemViewModelBase> CreateListItems(IEnumerable<IContentItem> contentItems)
    {
        return contentItems.Select(x => MainMediaItemCellFactory.ListCellFactory.ConvertContentItemToListItemCell(x,
            new Microsoft.Maui.Controls.Command<MediaListItemCellViewModelBase>(MediaItemSelected),
            new Microsoft.Maui.Controls.Command<MediaListItemCellViewModelBase>(ItemMoreSelected)));
    }
    
    private IEnumerable<MediaItemViewModelBase> CreateGridItems(IEnumerable<IContentItem> contentItems)
    {
        return contentItems.Select(x => MainMediaItemCellFactory.GridCellFactory.ConvertContentItemToGridItemCell(x,
            new Microsoft.Maui.Controls.Command<MediaGridItemCellViewModel>(_mediaItemSelector.MediaItemSelected),
            new Microsoft.Maui.Controls.Command<MediaGridItemCellViewModel>(ItemMoreSelected)));
    }
}
