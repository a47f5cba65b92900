/*
 * Turns content items into a list category of grid cells, where each cell gets a select command
 * and a long-press command bound to this factory. Both overloads build the cells the same way,
 * copy them into the category's Items and then add header actions from the base class, which the
 * generic overload can skip. Every tap is forwarded to one MediaItemSelector owned by the factory,
 * so cells from either overload are handled alike.
 */
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using static OneApp.Factories.Media.Cells.MainMediaItemCellFactory;
using OneApp.Helpers.Media;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Models.Manager;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;
using OneApp.Sources.Shared.Models;
using System.Collections.ObjectModel;

namespace OneApp.Factories.Media;

/// <summary>
/// Builds grid list sections whose items share a common selection path through MediaItemSelector.
/// </summary>
public class MediaListCategoryFactory : MediaCategoryFactoryBase
{
    /// <summary>
    /// Created once in the constructor and shared by every cell this factory builds.
    /// </summary>
    private readonly MediaItemSelector _mediaItemSelector;

    public MediaListCategoryFactory(IAppServices appServices, IAppManagers appManagers, INewMusicManager newMusicManager)
        : base(appServices)
    {
        // appManagers and newMusicManager are used only to build the selector; the factory keeps
        // no other reference to them.
        _mediaItemSelector = new MediaItemSelector(appServices, appManagers, newMusicManager);
    }

    /// <summary>
    /// The title comes from the content type; header actions can be suppressed, unlike the other
    /// overload, which always adds them.
    /// </summary>
    public MediaCategoryViewModelBase CreateListCategory<TAppContentItem>(MediaContentCategory<TAppContentItem> mediaCategory, bool addHeaderActions = true) where TAppContentItem : IContentItem
    {
        var viewModel = new MediaCategoryListCellViewModel(mediaCategory.ContentType.GetMediaDataTypeTitle(), mediaCategory.ContentType);

        ObservableCollection<ICategoryInnerItem> mediaItems = new ObservableCollection<ICategoryInnerItem>();
        foreach (TAppContentItem contentItem in mediaCategory.Items)
        {
            // Each cell gets its own Command instances whose delegates point at this factory, so
            // the cells keep the factory reachable for as long as they hold these commands.
            MediaGridItemCellViewModel itemVM = GridCellFactory.ConvertContentItemToGridItemCell(contentItem, new Command<MediaGridItemCellViewModel>(OnItemSelected), new Command<MediaGridItemCellViewModel>(OnItemMoreSelected));
            mediaItems.Add(itemVM);
        }

        // ObservableCollection copies the items passed to it, so later changes to mediaItems would
        // not reach viewModel.Items.
        viewModel.Items = new ObservableCollection<ICategoryInnerItem>(mediaItems);

        if (addHeaderActions)
        {
            AddHeaderActions(viewModel);
        }

        return viewModel;
    }

    /// <summary>
    /// contentIdOrPath and subtitle default to empty strings, so callers without them still get a
    /// category with a blank subtitle.
    /// </summary>
    public MediaCategoryViewModelBase CreateListCategory(string title, MediaDataTypesEnum mediaDataType, IEnumerable<IContentItem> mediaItems, string contentIdOrPath = "", string subtitle = "")
    {
        MediaCategoryListCellViewModel viewModel = new MediaCategoryListCellViewModel(title, mediaDataType, contentIdOrPath);
        // The subtitle is always assigned, so with the default an empty label is set rather than
        // left untouched.
        viewModel.CategoryHeaderViewModel.SubtitleLabelVM.Text = subtitle;

        ObservableCollection<ICategoryInnerItem> mediaItemsVM = new ObservableCollection<ICategoryInnerItem>();
        // Items keep the order of the input sequence, which is read only once here.
        foreach (IContentItem contentItem in mediaItems)
        {
            MediaGridItemCellViewModel itemVM = GridCellFactory.ConvertContentItemToGridItemCell(contentItem, new Command<MediaGridItemCellViewModel>(OnItemSelected), new Command<MediaGridItemCellViewModel>(OnItemMoreSelected));
            mediaItemsVM.Add(itemVM);
        }

        viewModel.Items = new ObservableCollection<ICategoryInnerItem>(mediaItemsVM);

        // Unlike the generic overload, this one has no way to skip header actions.
        AddHeaderActions(viewModel);
        return viewModel;
    }

    /// <summary>
    /// Long press currently has no effect.
    /// </summary>
    private void OnItemMoreSelected(MediaGridItemCellViewModel model)
    {
        Unfinished.Tidal.FUTURE("On long press show action sheet");
    }

    private void OnItemSelected(MediaGridItemCellViewModel item)
    {
        // Playback and navigation choices are made inside the selector, not in this factory.
        _mediaItemSelector.MediaItemSelected(item);
    }
}
