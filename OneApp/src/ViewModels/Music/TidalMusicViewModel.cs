/*
 * Drives the Tidal music page and chooses between Tidal content, home media and a promo view. Each
 * load marks the page available, reads token validity, clears content on a user change or
 * sign-out, and sets the header buttons and the snackbar. When signed in, it hides the promo and
 * builds content once, or on later visits only refreshes the home-media rows. When signed out, it
 * runs the content setup only if home media exists, and shows the promo only when there is none.
 * Content arrives in two stages: the initial rows are awaited, and the remaining rows load in the
 * background before the home-media update.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Builders.Media;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Playback;
using OneApp.Factories.Media;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Models.Manager;
using OneApp.Sources.Tidal.Utilities;
using OneApp.Styles;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Threading;
using OneApp.Helpers.Media;
using OneApp.ViewModels.Media;

namespace OneApp.ViewModels.Music;

public class TidalMusicViewModel : MusicViewModelBase
{
    static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TidalMusicViewModel));

    private readonly ITidalMusicManager _tidalMusicManager;
    private readonly TidalMediaOverviewContentRetriever _tidalContentManager;
    private readonly MusicNotificationHelper _subscriptionNotificationHelper;

    public TidalMusicViewModel(
        IAppServices appServices,
        IAppManagers appManagers,
        INewMusicManager musicManager,
        IBrowserService browser,
        ITidalMusicManager tidalMusicManager,
        IMediaActionSheetManager mediaSheetManager,
        IDlnaServerManager homeMediaServerManager,
        ITinyMessengerHub tinyMessengerHub,
        Lazy<ITidalApi> tidalApi) : base(appServices, appManagers, musicManager, mediaSheetManager, homeMediaServerManager)
    {

        _tidalContentManager = new TidalMediaOverviewContentRetriever(appServices, appManagers, musicManager, mediaSheetManager, tidalApi);
        _tidalMusicManager = tidalMusicManager;
        TidalWelcomeVM = new TidalPromoViewModel(browser, appServices, musicManager, tinyMessengerHub)
        {
            IsVisible = false
        };
        NotificationVM = new AppSnackbarViewModel(string.Empty, true)
        {
            IsVisible = false
        };
        _subscriptionNotificationHelper = new MusicNotificationHelper(appServices, appManagers, musicManager, browser, NotificationVM);
    }

    public AppSnackbarViewModel NotificationVM { get; }

    public TidalPromoViewModel TidalWelcomeVM { get; }

    protected override async Task OnLoadAsync()
    {
        IsAvailable = true;
        // The token check is synchronous here, unlike the Deezer page, which awaits a call to the
        // manager.
        var isAuthenticated = _tidalMusicManager.HasValidAccessToken;

        if (ContentRefreshDeterminator.HasChangedUser(_tidalMusicManager.UserId) || !isAuthenticated)
        {
            ClearContent();
            HasLoadedContent = false;
        }

        Unfinished.Tidal.TODO("XXX What are we showing if the authentication check fails?Fx. what if we are in flightmode - accesstoken has expired - you see promopage?I guess we need to know if we encountered an error?");

        SetRightNavigationItems(isAuthenticated);
        await MainThread.InvokeOnMainThreadAsync(() => _subscriptionNotificationHelper.ShowOrHideAppNotificationAsync(isAuthenticated));

        if (isAuthenticated)
        {
            TidalWelcomeVM.IsVisible = false;
            if (!HasLoadedContent)
            {
                // The flag is set before the await. A failure in SetupTidalMusicPage sets it back
                // to false, so the next load tries again.
                HasLoadedContent = true;
                await SetupTidalMusicPage();
            }
            else
            {
                // The page has already loaded, so only the home-media rows are refreshed against
                // the existing categories.
                HomeMediaConfigurator.UpdateHomeMediaCategories(MediaOverviewVM.Categories);
            }
        }
        else
        {
            if (HasHomeMedia)
            {
                // With no valid token, the retriever returns empty lists. This path therefore
                // normally adds no Tidal rows and mainly triggers the home-media update after the
                // secondary stage.
                await SetupTidalMusicPage();
            }

            TidalWelcomeVM.Load();
            // The promo covers the page only when there is no home media to show instead.
            TidalWelcomeVM.IsVisible = !HasHomeMedia;
        }
    }

    protected override Task OnUnloadAsync()
    {
        TidalWelcomeVM.Unload();
        return base.OnUnloadAsync();
    }

    private async Task SetupTidalMusicPage()
    {
        try
        {
            // The continuation runs only if the initial stage completed, so the secondary stage
            // starts only then. Otherwise the await throws and the catch marks content as not
            // loaded.
            await LoadInitialContentAsync().ContinueWith(_ =>
            {
#pragma warning disable VSTHRD110 // Observe result of async calls
                #pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
                // The secondary stage is not awaited, so SetupTidalMusicPage returns once the
                // initial rows are in. A failure there is only logged through the callback and
                // does not reset HasLoadedContent.
                BackgroundTask.RunNonBlocking(WaitAndDisplayRestOfContentAsync(),
                            _ => _logger.Error("Failed to load rest of tidal content"));
            #pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
#pragma warning restore VSTHRD110 // Observe result of async calls
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to setup Tidal Music Page");
            HasLoadedContent = false;
        }
    }

    private async Task LoadInitialContentAsync()
    {
        // The initial rows are appended to whatever the overview already holds. The caller is
        // responsible for clearing first.
        AddToMediaOverviewOnUI(await _tidalContentManager.LoadInitialContentAsync());
    }

    private async Task WaitAndDisplayRestOfContentAsync()
    {
        AddToMediaOverviewOnUI(await _tidalContentManager.LoadSecondaryContentAsync());
        // The home-media update runs only after the secondary rows are added, so it always sees
        // the full list. It does not run after the initial stage alone.
        HomeMediaConfigurator.UpdateHomeMediaCategories(MediaOverviewVM.Categories);
    }

    /// <summary>
    /// Rows are added through AddOnUI rather than Add, since the secondary stage runs from a
    /// background continuation.
    /// </summary>
    private void AddToMediaOverviewOnUI(List<MediaCategoryViewModelBase> categories)
    {
        foreach (var category in categories)
        {
            MediaOverviewVM.Categories.AddOnUI(category);
        }
    }

    private void SetRightNavigationItems(bool isAuthenticated)
    {
        // The colour is reset to black on every call. It is switched to white below only for the
        // signed-out, no-home-media case, so returning to a signed-in state restores the dark
        // header.
        App.NavigationPage.SetTextColor(RalvinexColors.RalvinexBlack); // Because we have a white background - at the top search and cart will otherwise have white color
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
            bool noHomeMedia = !HasHomeMedia;
            if (noHomeMedia)
            {
                // Because the promo view has a black background - we set the header items white.
                App.NavigationPage.SetTextColor(RalvinexColors.RalvinexWhite);
            }

            // The white settings icon goes with the white header used over the promo view.
            // Otherwise the normal icon is used.
            ImageType MusicSettingsIconType = noHomeMedia ? ImageType.SettingsWhite : ImageType.Settings;
            RightNavigationItems = new List<NavigationItem>
            {
                new (MusicSettingsIconType, new GuardedRelayCommand(GoToSettings))
            };
        }
    }

    void GoToSearch()
    {
        AppServices.Navigation.Media.NavigateToTidalSearch();
    }

    void GoToMyCollection()
    {
        AppServices.Navigation.Media.NavigateToMyCollectionTidal();
    }
}
