/*
 * Decides whether Tidal content may be played on the selected product before handing over to the
 * base executor's own checks. CanPlayContentAsync runs its gates in order (product compatibility,
 * portable connection, demo account, subscription), and each failing gate shows its own notice or
 * sheet and returns false. When the subscription does not allow playback, a sheet lets the user
 * either open an offer page in the browser or sign out of Tidal.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.Music;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Authentication;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Playback;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Services;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Strings;

namespace OneApp.Managers.Media;

public class TidalContentExecutor : MusicContentExecutorBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TidalContentExecutor));
    private readonly INewMusicManager _newMusicManager;
    private readonly ISheetManager _sheetManager;
    private IBrowserService _browserService;

    /// <summary>
    /// The shared dependencies go to the base class; the music manager, sheet manager and browser
    /// service are kept here.
    /// </summary>
    public TidalContentExecutor(INewMusicManager newMusicManager, ISheetManager sheetManager, IAppServices appServices, IAppManagers appManagers, OneApp.Core.Interfaces.IAppConfiguration appConfiguration, OneApp.Core.Interfaces.Managers.IFeatureFlagManager featureFlagManager, System.Lazy<OneApp.Core.Interfaces.Services.ITinyMessengerHub> tinyMessengerHub, IBrowserService browserService)
        : base(appManagers, appServices, appConfiguration, featureFlagManager, tinyMessengerHub)
    {
        _newMusicManager = newMusicManager;
        _sheetManager = sheetManager;
        _browserService = browserService;
    }

    /// <summary>
    /// Tells the base executor which provider this executor handles.
    /// </summary>
    protected override OneApp.Core.Models.Product.Media.MusicProviderTypesEnum MusicProviderType => OneApp.Core.Models.Product.Media.MusicProviderTypesEnum.Tidal;

    protected override async Task<bool> CanPlayContentAsync()
    {
        // Portable products pass even when not marked Tidal compatible; an incompatible
        // non-portable product stops here with a cannot-play notice.
        if (!TidalCompatibilityDeterminator.IsProductTidalCompatible(SelectedProduct) && !SelectedProduct.IsPortableProduct)
        {
            ShowNotificationCannotPlayOnSelectedProduct(OneApp.Core.Models.Product.Media.MusicProviderTypesEnum.Tidal);
            return false;
        }
        Unfinished.Tidal.TODO("Do we need the check for IsPortableProduct");
        if (SelectedProduct.IsPortableProduct)
        {
            // The comparison with false means a null product or unknown connection state passes
            // this gate.
            if (AppManagers.ProductManager.SelectedProduct?.IsConnected == false)
            {
                ShowProductNotReachableNotification();
                return false;
            }
        }
        // Demo accounts may play only on portable products.
        if (AppManagers.Authentication.IsDemoAccount() && !SelectedProduct.IsPortableProduct)
        {
            ShowNotificationCannotPlayOnDemoWifiProduct();
            return false;
        }
        // The subscription is checked last among these gates, just before the base checks run.
        if (!CanPlayTidalContentWithCurrentSubscription())
        {
            await ShowCannotPlayWithCurrentSubscriptionAsync();
            return false;
        }
        return await base.CanPlayContentAsync();
    }

    private bool CanPlayTidalContentWithCurrentSubscription()
    {
        var tidalUserSubscriptionManager = _newMusicManager.TidalMusicManager.TidalUserSubscriptionManager;
        // Any type other than OneAppTrial and NoActiveSubscription allows playback; with no
        // subscription object the type is null, differs from both and so also counts as allowed.
        if (tidalUserSubscriptionManager.UserSubscription?.Type != TidalSubscriptionTypesEnum.OneAppTrial && tidalUserSubscriptionManager.UserSubscription?.Type != TidalSubscriptionTypesEnum.NoActiveSubscription)
        {
            return true;
        }
        return false;
    }

    private async Task ShowCannotPlayWithCurrentSubscriptionAsync()
    {
        var model = new BasicSelectionSheetModel
        {
            Title = FeatureResources.NoActiveTidalSubscriptionTitle,
            BodyText = FeatureResources.TidalPlaybackLimitedBodyText,
            HeroButtonText = FeatureResources.TidalNoActiveSubscriptionHeroText,
            NegativeButtonText = FeatureResources.GeneralSignOut,
            TriggerCompletionOnDismiss = false
        };
        var confirmationHeroButton = await _sheetManager.DisplayBasicSelectionSheetAsync(model);
        // Only an explicit true opens the offer page; false and null both take the sign-out
        // branch.
        if (confirmationHeroButton != null && confirmationHeroButton == true)
        {
            await _browserService.OpenUrlInBrowserAsync("https://offer.tidal.com/", AppBrowserLaunchMode.SystemPreferred);
        }
        else
        {
            // A failed sign-out shows an error notification; a successful one shows nothing here.
            if ((await _newMusicManager.TidalMusicManager.TidalIdentity.SignOutAsync()) == false)
            {
                AppServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.GeneralFailedToSignOut, NotificationType.Error));
            }
        }
    }

    private void ShowNotificationCannotPlayOnDemoWifiProduct()
    {
        // The text comes from Unfinished.Tidal.DoNotTranslate rather than from FeatureResources.
        var message = Unfinished.Tidal.DoNotTranslate("Cannot play content on a wifi product on a demo account - try a portable demo product");
        var notification = new NotificationMessage(message, NotificationType.Error);
        AppServices.Notification.ShowNotification(notification);
    }
}
