/*
 * Page that loads one Deezer editorial by id and lays it out as a stack of categories in
 * MediaOverviewVM. Navigation supplies the id and title through EditorialIdKey and PageTitleKey.
 * The fetched editorial is stored in DeezerEditorialCache, which the see-more page reads, before
 * any category is built. A suggested tracks category comes first, then list categories for
 * selection albums, artists, albums, playlists and releases albums. They are all gathered in a
 * local list and only then added to the overview.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Builders.Media;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Factories.Media;
using OneApp.Factories.Media.Cells;
using OneApp.Helpers.Media;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.PageModels.Base;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Shared.Retrievers;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Sources.Tidal.Models.Manager;

namespace OneApp.ViewModels.Media.Deezer;

public class DeezerEditorialCollectionPageModel : PageViewModelBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeezerEditorialCollectionPageModel));
    public const string EditorialIdKey = "EditorialIdKey";
    public const string PageTitleKey = "PageTitleKey";
    private readonly MediaContentRetriever _mediaContentRetriever;
    private readonly MediaCategoryBuilder _categoryBuilder;
    private readonly MediaCategoryFactories _factories;
    private readonly MediaItemListCellFactory _mediaItemListCellFactory = new();

    public DeezerEditorialCollectionPageModel(IAppServices appServices, IAppManagers appManagers, IMediaActionSheetManager mediaSheetManager, INewMusicManager newMusicManager, Lazy<IDeezerMusicManager> deezerMusicManager, Lazy<ITidalMusicManager> tidalMusicManager, Lazy<IDeezerApi> deezerApi, Lazy<ITidalApi> tidalApi, Lazy<INetRadioClient> netRadioClient)
    {
        // The sources are passed as Lazy values, so none of them is created until the retriever
        // actually uses it.
        _mediaContentRetriever = new MediaContentRetriever(deezerMusicManager, tidalMusicManager, deezerApi, tidalApi, netRadioClient);
        _factories = new MediaCategoryFactories(appServices, appManagers, newMusicManager, mediaSheetManager);
        // The builder shares the same factories instance created on the line above.
        _categoryBuilder = new MediaCategoryBuilder(_factories);
        MediaOverviewVM = new MediaOverviewContentViewModel();
    }

    public MediaOverviewContentViewModel MediaOverviewVM { get; }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The indexer throws if either key is absent; an empty id skips loading, but the title is
        // still set.
        var editorialId = parameters[EditorialIdKey];
        PageTitle = parameters[PageTitleKey];

        // The scope is disposed when the method returns, so the loading state covers the whole
        // awaited fetch.
        using var loadingScope = PageLoader.CreateLoadingScope();
        if (!string.IsNullOrEmpty(editorialId))
        {
            await GetEditorialCollectionAsync(editorialId);
        }
    }

    private async Task GetEditorialCollectionAsync(string editorialId)
    {
        var categories = new List<MediaCategoryViewModelBase>();
        var editorialCollection = await _mediaContentRetriever.Deezer.Editorials.GetDeezerEditorial(editorialId);
        // Cached before the categories are built, so a see-more page opened from any category
        // finds this editorial's data.
        DeezerEditorialCache.CacheCurrentEditorial(editorialCollection);

        // Tracks use the suggested-category layout rather than a list category, and the editorial
        // id is passed along with them.
        _categoryBuilder.AddSuggestedCategory(categories, Strings.FeatureResources.HeaderLabelTracks, MediaDataTypesEnum.EditorialSelectionTracks, editorialCollection.Tracks, editorialId, string.Empty, false);

        // Each data type here must match a case in CachedMediaSeeMorePageModel.GetMediaItemsAsync,
        // which throws for types it does not list.
        var selectionCategory = new MediaContentCategory<AppDeezerAlbum>(MediaDataTypesEnum.EditorialSelectionSelectionAlbums, true)
        {
            Items = editorialCollection.SelectionAlbums.ToList()
        };
        _categoryBuilder.AddListCategory(categories, selectionCategory);

        var artistsCategory = new MediaContentCategory<AppDeezerArtist>(MediaDataTypesEnum.EditorialSelectionArtists, true)
        {
            Items = editorialCollection.Artists.ToList()
        };
        _categoryBuilder.AddListCategory(categories, artistsCategory);

        var albumsCategory = new MediaContentCategory<AppDeezerAlbum>(MediaDataTypesEnum.EditorialSelectionAlbums, true)
        {
            Items = editorialCollection.Albums.ToList()
        };
        _categoryBuilder.AddListCategory(categories, albumsCategory);

        var playlistsCategory = new MediaContentCategory<AppDeezerPlaylist>(MediaDataTypesEnum.EditorialSelectionPlaylist, true)
        {
            Items = editorialCollection.Playlists.ToList()
        };
        _categoryBuilder.AddListCategory(categories, playlistsCategory);

        var releasesCategory = new MediaContentCategory<AppDeezerAlbum>(MediaDataTypesEnum.EditorialSelectionReleasesAlbums, true)
        {
            Items = editorialCollection.ReleasesAlbums.ToList()
        };
        _categoryBuilder.AddListCategory(categories, releasesCategory);

        // Categories are added only after all of them are built, so an exception while fetching or
        // building leaves the overview unchanged.
        foreach (var category in categories)
        {
            MediaOverviewVM.Categories.Add(category);
        }
    }
}
