/*
 * Builds suggested-track category rows whose list cells carry a select command and a "more"
 * command. AddSuggestedCategory converts at most five content items, or all of them when
 * showAllItems is true. For the My Radio overview type it also creates a
 * RadioOverviewContentPlaybackStateDeterminator over the category's items, so their playing state
 * follows the selected product. Selecting an item first marks it highlighted and playing through
 * that determinator, then passes it to MediaItemSelector for the actual action.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using static OneApp.Factories.Media.Cells.MainMediaItemCellFactory;
using OneApp.Helpers.Media;
using OneApp.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;
using OneApp.Controls.ViewModels.Media;

namespace OneApp.Factories.Media;

public class MediaSuggestedTracksCategoryFactory : MediaCategoryFactoryBase
{
    /// <summary>
    /// This cap applies whenever showAllItems is false.
    /// </summary>
    private const int MaxItemsToShow = 5;

    private readonly MediaItemSelector _mediaItemSelector;
    private readonly IMediaActionSheetManager _mediaActionSheetManager;
    private readonly IAppManagers _appManagers;

    public MediaSuggestedTracksCategoryFactory(IAppServices appServices, IAppManagers appManagers, INewMusicManager musicManager, IMediaActionSheetManager mediaSheetManager) : base(appServices)
    {
        _mediaItemSelector = new MediaItemSelector(appServices, appManagers, musicManager);
        _mediaActionSheetManager = mediaSheetManager;
        _appManagers = appManagers;
       
    }

    /// <summary>
    /// Only the determinator from the most recent My Radio call is kept. A later My Radio category
    /// replaces it, so later selections update only that category's items.
    /// </summary>
    private RadioOverviewContentPlaybackStateDeterminator Determinator { get; set; }


    public MediaCategoryViewModelBase AddSuggestedCategory(string title, MediaDataTypesEnum mediaDataType, IEnumerable<IContentItem> contentItems, string contentIdOrPath, string subtitle = "", bool showAllItems = false)
    {
        // With showAllItems true, Count() enumerates the source once more to size Take. For
        // example, 8 items with showAllItems false give the first 5 cells, in source order.
        var collection = contentItems.Take(showAllItems ? contentItems.Count() : MaxItemsToShow).Select(x => ListCellFactory.ConvertContentItemToListItemCell(x, new Command<MediaListItemCellViewModelBase>(MediaItemSelected), new Command<MediaListItemCellViewModelBase>(SuggestedTrackMoreSelected)));
        var category = new MediaCategoryTrackSuggestionsCellViewModel(title, mediaDataType, collection, contentIdOrPath);

        Unfinished.Maintenance.TODO("JDOE - MELTEFEN-5695 . This needs to be refactored, so we dont have a category dependency");
        // Only the My Radio overview row gets live playing-state tracking. Other rows leave
        // Determinator unchanged.
        if (mediaDataType is MediaDataTypesEnum.MyRadio_Overview)
        {
            Determinator = new RadioOverviewContentPlaybackStateDeterminator(_appManagers, category.Items);
        }

        // An empty subtitle is the default when none is given.
        category.CategoryHeaderViewModel.SubtitleLabelVM.Text = subtitle;
        AddHeaderActions(category);
        return category;
    }

    private async void SuggestedTrackMoreSelected(MediaListItemCellViewModelBase item)
    {
        // Opens the action sheet for the tapped cell. Exceptions in this async void handler are
        // not caught here.
        await _mediaActionSheetManager.OpenActionSheetAsync(item);
    }

    private void MediaItemSelected(MediaListItemCellViewModelBase item)
    {
        // The tapped item is shown as playing before playback is started. With no determinator,
        // the call is skipped.
        Determinator?.OnTrackStateChanged(item.Id, true);
        _mediaItemSelector.MediaItemSelected(item);
    }
}
