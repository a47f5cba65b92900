/*
 * Turns content items into a featured grid category. The misc cell factory converts each item to a
 * grid cell and gives it a command that forwards taps to a media item selector held by this
 * factory. The category keeps the title, data type and content id or path it was given.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Factories.Media.Cells;
using OneApp.Helpers.Media;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Shared.Models.Media;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;

namespace OneApp.Factories.Media;
public class MediaCategoryFeaturedFactory : MediaCategoryFactoryBase
{
    /// <summary>
    /// This factory creates one selector in its constructor, and that selector handles the selected
    /// items of every category the factory builds.
    /// </summary>
    private readonly MediaItemSelector _mediaItemSelector;

    public MediaCategoryFeaturedFactory(IAppServices appServices, IAppManagers appManagers, INewMusicManager musicManager) : base(appServices)
    {
        _mediaItemSelector = new MediaItemSelector(appServices, appManagers, musicManager);
    }

    public MediaCategoryViewModelBase CreateListCategory(string title, MediaDataTypesEnum mediaDataType, IEnumerable<IContentItem> mediaItems, string contentIdOrPath)
    {
        var featuredItems = new MediaCategoryFeaturedCellViewModel(title, mediaDataType, contentIdOrPath);
        var convertedItems = new List<MediaFeatureGridItemCellViewModel>();

        foreach (var mediaItem in mediaItems)
        {
            // Each item gets its own command, but all of them call OnItemSelected, so the cell
            // passed as parameter is the only thing that identifies the item.
            var convertedItem = MainMediaItemCellFactory.MiscCellFactory.ConvertPlaylistToFeaturedGridItemCell(mediaItem, new Command<MediaFeatureGridItemCellViewModel>(OnItemSelected));

            convertedItems.Add(convertedItem);
        }

        // Items is set in one assignment after every item is converted, and empty input gives an
        // empty list.
        featuredItems.Items = convertedItems;

        return featuredItems;
    }

    private void OnItemSelected(MediaFeatureGridItemCellViewModel item)
    {
        _mediaItemSelector.MediaItemSelected(item);
    }
}
