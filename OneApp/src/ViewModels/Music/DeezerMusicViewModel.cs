/*
 * Builds the Deezer music page from the Deezer manager's lists. Each load checks authentication,
 * clears the categories when the user changed or is signed out, and sets the header buttons and
 * the subscription snackbar. It then fills the overview once per loaded state. Signed-in users get
 * personal, editorial and chart rows. Signed-out users without home media get editorial and chart
 * rows. Signed-out users with home media get no Deezer rows. A flow button is driven by a state
 * determinator that is loaded on page load and unloaded on page unload, and its command starts
 * flow on the selected product when that product supports it.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Builders.Media;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FontImage;
using OneApp.Factories.Media;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Sources.Deezer;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Threading;
using OneApp.Core.Models.ControlViewModels;
using OneApp.Core.Interfaces.Playback;
using OneApp.ViewModels.Media;
using OneApp.Sources.Tidal.Models.Manager;
using OneApp.Sources.Shared.Models.Media;
using OneApp.Helpers.Media;
using OneApp.Strings;

namespace OneApp.ViewModels.Music;

public class DeezerMusicViewModel : MusicViewModelBase
{
    static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeezerMusicViewModel));

    private readonly IAppManagers _appManagers;
    private readonly IDeezerMusicManager _deezerMusicManager;
    private readonly IDeezerIdentity _deezerIdentity;
    private readonly DeezerFlowButtonStateDeterminator _flowStateDeterminator;
    private readonly MusicNotificationHelper _subscriptionNotificationHelper;
    /// <summary>
    /// Result of the latest authentication check in OnLoadAsync. LoadMediaAsync reads this field
    /// instead of querying again, so it has to be set before that call.
    /// </summary>
    private bool _isAuthenticated;

    public DeezerMusicViewModel(IAppServices appServices, IDeezerMusicManager deezerMusicManager, IAppManagers appManagers, INewMusicManager musicManager,
        IBrowserService browser, IMediaActionSheetManager actionSheetManager, IDeezerIdentity deezerIdentity, IDlnaServerManager homeMediaServerManager) : base(appServices, appManagers, musicManager, actionSheetManager, homeMediaServerManager)
    {
        _appManagers = appManagers;
        _deezerMusicManager = deezerMusicManager;
        _deezerIdentity = deezerIdentity;

        #region Flow
        // The button starts hidden. The determinator created below receives it and sets its state
        // in DetermineFlowSupportAsync.
        FlowButtonVM = new DeezerFlowButtonViewModel(appServices.DeviceInformation, new GuardedRelayCommand(StartFlow))
        {
            IsVisible = false
        };
        _flowStateDeterminator = new DeezerFlowButtonStateDeterminator(_appManagers, deezerMusicManager, FlowButtonVM);
        #endregion

        // The snackbar starts hidden with empty text, and the notification helper below decides
        // when to show it.
        NotificationVM = new AppSnackbarViewModel(string.Empty, true)
        {
            IsVisible = false
        };
        _subscriptionNotificationHelper = new MusicNotificationHelper(appServices, appManagers, musicManager, browser, NotificationVM);
    }

    public AppSnackbarViewModel NotificationVM { get; }

    public DeezerFlowButtonViewModel FlowButtonVM { get; }

    protected override async Task OnLoadAsync()
    {
        // Authentication is queried again on every load, so signing out between visits is seen on
        // the next visit.
        _isAuthenticated = await _deezerMusicManager.IsAuthenticatedAsync();

        // When the refresh determinator reports a different user, or the user is signed out, the
        // rows are dropped and HasLoadedContent is reset. This forces LoadMediaAsync below to
        // rebuild the page. For example, if user A signed in, then user B opens the page, the
        // categories are cleared and loaded again.
        if (ContentRefreshDeterminator.HasChangedUser(_deezerIdentity.UserId) || !_isAuthenticated)
        {
            ClearContent();
            HasLoadedContent = false;
        }

        SetRightNavigationItems(_isAuthenticated);
        // The snackbar update is dispatched to the main thread and awaited before any content is
        // loaded.
        await UiContext.InvokeOnMainThreadAsync(() => _subscriptionNotificationHelper.ShowOrHideAppNotificationAsync(_isAuthenticated));

        // Content is built only once per state. A later visit with the same signed-in user keeps
        // the existing categories and goes straight to flow handling.
        if (!HasLoadedContent)
        {
            await LoadMediaAsync();
            HasLoadedContent = true;
        }
        Unfinished.Tidal.TODO("XXX Depending on the - not authenticated design for deezer - we need to handle HomeMedia like we do for Tidal, which is simply showing it instead of Promopage if we have HomeMedia");

        #region Flow
        // The determinator is loaded before flow support is evaluated for the current
        // authentication result. OnUnloadAsync calls its Unload.
        _flowStateDeterminator.Load();
        await _flowStateDeterminator.DetermineFlowSupportAsync(_isAuthenticated);
        #endregion        
    }

    protected override Task OnUnloadAsync()
    {
        _flowStateDeterminator.Unload();
        return base.OnUnloadAsync();
    }

    /// <summary>
    /// The page counts as available when signed in, or, when signed out, only if home media exists.
    /// The existing categories are cleared first, so the list is rebuilt rather than appended to.
    /// </summary>
    private async Task LoadMediaAsync()
    {
        if (!_isAuthenticated)
        {
            IsAvailable = HomeMediaConfigurator.HasHomeMedia;
        }
        else
        {
            IsAvailable = true;
        }

        MediaOverviewVM.Categories.Clear();

        // New rows are collected into a local list and added to the overview only after every
        // await has finished.
        var categories = new List<MediaCategoryViewModelBase>();
        if (_isAuthenticated)
        {
            await LoadMediaAsAuthenticatedAsync(categories);
        }
        else if (!_isAuthenticated && !HomeMediaConfigurator.HasHomeMedia)
        {
            // When signed out with home media, neither branch runs and the list stays empty. Only
            // the configurator update below touches the overview.
            await LoadMediaAsNotAuthenticatedAsync(categories);
        }

        foreach (var category in categories)
        {
            MediaOverviewVM.Categories.Add(category);
        }
        // This runs on every path, including the one that adds no Deezer rows.
        HomeMediaConfigurator.UpdateHomeMediaCategories(MediaOverviewVM.Categories);
    }

    private async Task LoadMediaAsAuthenticatedAsync(List<MediaCategoryViewModelBase> categories)
    {
        // The signed-in path fetches the public lists too, because SetupAuthDeezerContent also
        // reads Editorials, TrackChart and PlaylistChart.
        await _deezerMusicManager.GetMusicWhenAuthenticatedAsync(true);
        await _deezerMusicManager.GetMusicWhenNotAuthenticatedAsync();

        SetupAuthDeezerContent(categories);
    }

    private async Task LoadMediaAsNotAuthenticatedAsync(List<MediaCategoryViewModelBase> categories)
    {
        await _deezerMusicManager.GetMusicWhenNotAuthenticatedAsync();

        SetupUnauthDeezerContent(categories);
    }
    /// <summary>
    /// The call order sets the row order on the page: recommended playlists, favourite artists,
    /// favourite tracks, editorial, recommended artists, track chart, then playlist chart.
    /// </summary>
    private void SetupAuthDeezerContent(List<MediaCategoryViewModelBase> categories)
    {
        AddPlaylistCategory(categories, _deezerMusicManager.RecommendedPlaylists);
        AddArtistsCategory(categories, _deezerMusicManager.FavoriteArtists);
        AddTrackCategory(categories, _deezerMusicManager.FavoriteTracks);

        AddEditorialCategory(categories, FeatureResources.TidalCategoriesEditorialTitle, _deezerMusicManager.Editorials);

        AddArtistsCategory(categories, _deezerMusicManager.RecommendedArtists);
        AddTrackCategory(categories, _deezerMusicManager.TrackChart);
        AddPlaylistCategory(categories, _deezerMusicManager.PlaylistChart);
    }

    private void SetupUnauthDeezerContent(List<MediaCategoryViewModelBase> categories)
    {
        // LoadMediaAsync clears the overview just before calling here, so on that path the three
        // public rows are normally added.
        if (!MediaOverviewVM.Categories.Any())
        {
            AddEditorialCategory(categories, FeatureResources.TidalCategoriesEditorialTitle, _deezerMusicManager.Editorials);
            AddTrackCategory(categories, _deezerMusicManager.TrackChart);
            AddPlaylistCategory(categories, _deezerMusicManager.PlaylistChart);
        }
    }

    /// <summary>
    /// Editorial rows take an explicit title and only the items. The other helpers take the row
    /// type from the list's ContentCategory.
    /// </summary>
    private void AddEditorialCategory(List<MediaCategoryViewModelBase> categories, string title, MediaListData<IContentItem> mediaList)
    {
        CategoryBuilder.AddMiscCategory(categories, title, mediaList.Items);
    }

    /// <summary>
    /// The playlist, artist and track helpers build identical categories. The row kind comes only
    /// from the list's ContentCategory after conversion, not from which helper is called.
    /// </summary>
    private void AddPlaylistCategory(List<MediaCategoryViewModelBase> categories, MediaListData<IContentItem> mediaList)
    {
        var data = new MediaContentCategory<IContentItem>(mediaList.ContentCategory.ConvertHomeContentTypeToMediaManagerType(), true)
        {
            Items = mediaList.Items
        };

        CategoryBuilder.AddListCategory(categories, data, true);
    }

    private void AddArtistsCategory(List<MediaCategoryViewModelBase> categories, MediaListData<IContentItem> mediaList)
    {
        var data = new MediaContentCategory<IContentItem>(mediaList.ContentCategory.ConvertHomeContentTypeToMediaManagerType(), true)
        {
            Items = mediaList.Items
        };

        CategoryBuilder.AddListCategory(categories, data, true);
    }

    private void AddAlbumsCategory(List<MediaCategoryViewModelBase> categories, MediaListData<IContentItem> mediaList)
    {
        var data = new MediaContentCategory<IContentItem>(mediaList.ContentCategory.ConvertHomeContentTypeToMediaManagerType(), true)
        {
            Items = mediaList.Items
        };

        CategoryBuilder.AddListCategory(categories, data, true);
    }

    private void AddTrackCategory(List<MediaCategoryViewModelBase> categories, MediaListData<IContentItem> mediaList)
    {
        var data = new MediaContentCategory<IContentItem>(mediaList.ContentCategory.ConvertHomeContentTypeToMediaManagerType(), true)
        {
            Items = mediaList.Items
        };

        CategoryBuilder.AddListCategory(categories, data, true);
    }

    /// <summary>
    /// This does nothing when no product is selected or when the product lacks the SupportsMozart
    /// capability. Comparing with true turns a null anywhere in the chain into false.
    /// </summary>
    private void StartFlow()
    {
        var currentSelectedProduct = _appManagers.ProductManager.SelectedProduct;
        if (currentSelectedProduct?.ProductType.Capabilities.TypeCapabilities.SupportsMozart == true)
        {
            currentSelectedProduct!.Playback.StartFlow();
        }
    }

    /// <summary>
    /// Signed-in users get collection, settings and search buttons, while signed-out users get
    /// settings only. Assigning a new list goes through the base setter, which raises
    /// RightNavigationItemsUpdated.
    /// </summary>
    private void SetRightNavigationItems(bool isAuthenticated)
    {
        if (isAuthenticated)
        {
            RightNavigationItems = new List<NavigationItem> {
                    new (FontImageEnum.MyCollection, new GuardedRelayCommand(GoToMyCollection)),
                    new (FontImageEnum.Settings, new GuardedRelayCommand(GoToSettings)),
                    new (FontImageEnum.Search, new GuardedRelayCommand(GoToSearch))
                };
        }
        else
        {
            RightNavigationItems = new List<NavigationItem> {
                new (FontImageEnum.Settings, new GuardedRelayCommand(GoToSettings))
            };
        }
    }        
    void GoToSearch()
    {
        AppServices.Navigation.Media.NavigateToDeezerSearchPage();
    }

    void GoToMyCollection()
    {
        AppServices.Navigation.Media.NavigateToMyCollectionDeezer();
    }
}
