/*
 * See-more page that loads the items for its DataType and ContentId through MediaContentRetriever
 * while a page loader is shown. Albums and EditorialAlbums become album track cells, and every
 * other data type becomes list cells. Each cell is wired to MediaItemSelected and
 * ItemMoreSelected, and selecting an item plays it with all current MediaItems as the track list.
 */
using CommunityToolkit.Maui.Views;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Constant;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Enums;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Shared.Api;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Shared.Retrievers;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Factories.Media.Cells;
using OneApp.Interfaces;
using OneApp.ViewModels.Media.Cells;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Controls.ViewModels.Media;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.PageModels.Music;

public class MediaApiSearchPageViewModel : MediaSeeMoreSearchPageViewModelBase
{
    private readonly MediaContentRetriever _mediaRetriever;

    public MediaApiSearchPageViewModel(IAppServices appServices,
        IAppManagers appManagers,
        INewMusicManager musicManager,
        IMediaActionSheetManager mediaSheetManager,
        Lazy<IDeezerMusicManager> deezerMusicManager,
        Lazy<ITidalMusicManager> tidalMusicManager,
        Lazy<IDeezerApi> deezerApi,
        Lazy<ITidalApi> tidalApi,
        Lazy<INetRadioClient> netRadioClient)
        : base(appServices, appManagers, musicManager, mediaSheetManager)
    {
        // The sources stay wrapped in Lazy, so none of them is built when the page model is
        // created.
        _mediaRetriever = new MediaContentRetriever(deezerMusicManager, tidalMusicManager, deezerApi, tidalApi, netRadioClient);
    }

    protected override async Task<List<MediaItemViewModelBase>> GetItemsAsync()
    {
        // The loading scope is disposed when the method exits, including when it exits with an
        // exception.
        using (PageLoader.CreateLoadingScope())
        {
            // The third argument is passed as true here, whereas EditorialCollectionPageViewModel
            // calls the same method without it.
            var contentItems = await _mediaRetriever.GetItemsFromApiAsync(DataType, this.ContentId, true);

            if (DataType == MediaDataTypesEnum.Albums || DataType == MediaDataTypesEnum.EditorialAlbums)
            {
                // ToList builds every cell while the loading scope is still open; without it, the
                // deferred Select would run whenever the caller enumerates the result.
                return GetAlbumItems(contentItems).ToList();
            }
            else
            {
                return GetTracksItems(contentItems).ToList();
            }
        }
    }

    /// <summary>
    /// Plays the selected cell in the context of the whole list: each item's DataSource is cast to
    /// ITrack and passed along with the content id, which becomes an empty string if ContentId is
    /// null.
    /// </summary>
    private void MediaItemSelected(MediaListItemCellViewModelBase mediaListItemCellViewModelBase)
    {
        // Cast is deferred, so an item whose DataSource is not an ITrack throws only when the
        // executor enumerates the sequence.
        var tracks = MediaItems
            .Select(x => x.DataSource)
            .Cast<ITrack>();

        // Nothing happens if MediaSeeMoreContentExecutor is null.
        MediaSeeMoreContentExecutor?.PlayMediaItem(mediaListItemCellViewModelBase,
                                                   this.ContentId ?? string.Empty,
                                                   tracks);
    }

    private IEnumerable<MediaItemViewModelBase> GetTracksItems(IEnumerable<IContentItem> contentItems)
    {
        // Each item gets its own pair of new Command instances, and the Select is deferred until
        // GetItemsAsync calls ToList.
        return contentItems.Select(track => MainMediaItemCellFactory.ListCellFactory
                                                                    .ConvertContentItemToListItemCell(track,
                                                                                                      new Microsoft.Maui.Controls.Command<MediaListItemCellViewModelBase>(MediaItemSelected),
                                                                                                      new Microsoft.Maui.Controls.Command<MediaListItemCellViewModelBase>(ItemMoreSelected)));
    }

    private IEnumerable<MediaItemViewModelBase> GetAlbumItems(IEnumerable<IContentItem> contentItems)
    {
        // Every content item must be an AppTrack, or the Cast throws once it is enumerated.
        // MediaItemSelected takes the base cell type, which fits these album-typed commands
        // because AlbumTrackListItemCellViewModel is assignable to it.
        return MainMediaItemCellFactory.ConvertTracksToAlbumItemCells(contentItems.Cast<AppTrack>(),
                                                                      new Microsoft.Maui.Controls.Command<AlbumTrackListItemCellViewModel>(MediaItemSelected),
                                                                      new Microsoft.Maui.Controls.Command<AlbumTrackListItemCellViewModel>(ItemMoreSelected));
    }
}
