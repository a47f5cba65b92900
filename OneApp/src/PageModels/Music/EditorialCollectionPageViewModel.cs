/*
 * Builds an editorial collection page from a navigation parameter that names which of four content
 * kinds to show and the MediaDataTypesEnum used to fetch each one. On view initialization the
 * parameter is parsed, the title is set, and one fetch is started for each enabled kind. The
 * fetches run concurrently, and each adds its built category to a shared list. After all of them
 * finish, the page's categories are replaced in a fixed order (playlists, tracks, artists,
 * albums), regardless of which fetch finished first. A kind whose fetch throws is logged and is
 * simply missing from the page.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Builders.Media;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Repository;
using OneApp.Extensions;
using OneApp.Factories.Media;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.PageModels.Base;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Shared.Api;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Shared.Retrievers;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Strings;
using OneApp.ViewModels.Media;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.PageModels.Music;

/// <summary>
/// Holds the settings for one collection: a title, the content id or path that every fetch uses,
/// and for each kind a flag that enables it plus the data type used both to fetch it and to find
/// its category afterwards.
/// </summary>
public class EditorialCollectionNavigationParameter
{
    public EditorialCollectionNavigationParameter()
    {
    }

    public string Title { get; set; }
    public string ContentIdOrPath { get; set; }

    public bool HasArtists { get; set; }
    public bool HasPlaylists { get; set; }
    public bool HasAlbums { get; set; }
    public bool HasTracks { get; set; }

    public MediaDataTypesEnum ArtistsDataType { get; set; }
    public MediaDataTypesEnum PlaylistsDataType { get; set; }
    public MediaDataTypesEnum AlbumsDataType { get; set; }
    public MediaDataTypesEnum TracksDataType { get; set; }
}

public class EditorialCollectionPageViewModel : PageViewModelBase
{
    /// <summary>
    /// nameof makes the value equal to the constant's own name, and the parameter is looked up
    /// under this key in the navigation dictionary.
    /// </summary>
    public const string EditorialCollectionNavigationParameterKey = nameof(EditorialCollectionNavigationParameterKey);

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("EditorialCollectionPageViewModel");

    private readonly MediaContentRetriever _mediaContentRetriever;
    private readonly MediaCategoryBuilder _categoryBuilder;
    private EditorialCollectionNavigationParameter _navigationParameter;

    public EditorialCollectionPageViewModel(IAppServices appServices,
        IAppManagers appManagers,
        INewMusicManager musicManager,
        IMediaActionSheetManager mediaSheetManager,
        Lazy<IDeezerMusicManager> deezerMusicManager,
        Lazy<ITidalMusicManager> tidalMusicManager,
        Lazy<IDeezerApi> deezerApi,
        Lazy<ITidalApi> tidalApi,
        Lazy<INetRadioClient> netRadioClient)
    {
        // The source managers, APIs and radio client stay wrapped in Lazy, so none of them is
        // built here.
        _mediaContentRetriever = new MediaContentRetriever(deezerMusicManager, tidalMusicManager, deezerApi, tidalApi, netRadioClient);

        var builderFactories = new MediaCategoryFactories(appServices, appManagers, musicManager, mediaSheetManager);
        _categoryBuilder = new MediaCategoryBuilder(builderFactories);

        MediaOverviewVM = new MediaOverviewContentViewModel();
    }

    public override bool HasMiniPlayer => true;
    public override bool HasTabbar => true;

    public MediaOverviewContentViewModel MediaOverviewVM { get; }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // If parsing yields null, the title becomes null and GetEditorialCollectionAsync does
        // nothing, which leaves any existing categories in place.
        _navigationParameter = this.ParseNavigationParameter<EditorialCollectionNavigationParameter>(parameters, EditorialCollectionNavigationParameterKey);

        PageTitle = _navigationParameter?.Title;

        await GetEditorialCollectionAsync();
    }

    private async Task GetEditorialCollectionAsync()
    {
        var categories = new List<MediaCategoryViewModelBase>();
        if (_navigationParameter is not null)
        {
            // A null title or id becomes an empty string, so a null title produces headers made of
            // ": " followed by the kind's label.
            var collectionTitle = _navigationParameter.Title ?? string.Empty;
            var collectionId = _navigationParameter.ContentIdOrPath ?? string.Empty;

            var tasks = new List<Task>();

            if (_navigationParameter.HasArtists)
            {
                // The header is the collection title, a colon and the kind's label; for a title
                // "Summer" the artists header reads "Summer: " followed by the artists label.
                var title = collectionTitle + ": " + FeatureResources.HeaderLabelArtists;
                tasks.Add(AddListCategoryAsync(categories, _navigationParameter.ArtistsDataType, collectionId, title));
            }

            if (_navigationParameter.HasPlaylists)
            {
                var title = collectionTitle + ": " + FeatureResources.HeaderLabelPlaylists;
                tasks.Add(AddListCategoryAsync(categories, _navigationParameter.PlaylistsDataType, collectionId, title));
            }

            if (_navigationParameter.HasAlbums)
            {
                var title = collectionTitle + ": " + FeatureResources.HeaderLabelAlbums;
                tasks.Add(AddListCategoryAsync(categories, _navigationParameter.AlbumsDataType, collectionId, title));
            }

            if (_navigationParameter.HasTracks)
            {
                var title = collectionTitle + ": " + FeatureResources.HeaderLabelTracks;
                // Tracks go through AddTracksCategoryAsync, which builds a suggested-style
                // category instead of a list category.
                tasks.Add(AddTracksCategoryAsync(categories, _navigationParameter.TracksDataType, collectionId, title));
            }

            if (tasks.Any())
            {
                // Each task catches its own exceptions, so WhenAll completes even when some
                // fetches fail.
                await Task.WhenAll(tasks);
            }

            //Add to UI in a sorted order.
            MediaOverviewVM.Categories.Clear();
            // Categories are matched by data type, not by kind. A kind that was not enabled
            // therefore adds nothing, unless another enabled kind uses the same data type.
            AddCategoryIfAny(categories, _navigationParameter.PlaylistsDataType);
            AddCategoryIfAny(categories, _navigationParameter.TracksDataType);
            AddCategoryIfAny(categories, _navigationParameter.ArtistsDataType);
            AddCategoryIfAny(categories, _navigationParameter.AlbumsDataType);
        }
    }

    /// <summary>
    /// Fetches the items for one data type and appends a list category to the shared list. Any
    /// exception is logged with the data type and id, and then no category is added.
    /// </summary>
    private async Task AddListCategoryAsync(List<MediaCategoryViewModelBase> categories, MediaDataTypesEnum dataType, string contentIdOrPath, string title)
    {
        try
        {
            var items = await _mediaContentRetriever.GetItemsFromApiAsync(dataType, contentIdOrPath);
            // The data type given to the builder is what AddCategoryIfAny later matches against
            // IdentificationObject; the last argument is passed empty.
            _categoryBuilder.AddListCategory(categories, title, dataType, items, contentIdOrPath, "");
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failed getting collection content; dataType={dataType}, id={contentIdOrPath}");
        }
    }

    /// <summary>
    /// Follows the same flow as AddListCategoryAsync but builds the category with
    /// AddSuggestedCategory.
    /// </summary>
    private async Task AddTracksCategoryAsync(List<MediaCategoryViewModelBase> categories, MediaDataTypesEnum dataType, string contentIdOrPath, string title)
    {
        try
        {
            var items = await _mediaContentRetriever.GetItemsFromApiAsync(dataType, contentIdOrPath);
            _categoryBuilder.AddSuggestedCategory(categories, title, dataType, items, contentIdOrPath, "");
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failed getting collection content; dataType={dataType}, id={contentIdOrPath}");
        }
    }

    private void AddCategoryIfAny(List<MediaCategoryViewModelBase> categories, MediaDataTypesEnum dataType)
    {
        // Takes the first category whose IdentificationObject equals the data type; if none is
        // found, that kind is skipped.
        var category = categories.FirstOrDefault(x => x.IdentificationObject == dataType);
        if (category is not null)
        {
            MediaOverviewVM.Categories.Add(category);
        }
    }
}
