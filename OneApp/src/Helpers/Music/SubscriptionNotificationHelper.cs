/*
 * Shows a snackbar warning when the selected music provider is Tidal, the user is signed in and
 * the subscription is not active. ShowOrHideAppNotification decides whether to show it. In the
 * warning case it fills the headline, the description and a button through UpdateNotification. The
 * button's command opens a subscription page through the browser service.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Core.Models.Authentication;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Media;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.Helpers.Music;

public class SubscriptionNotificationHelper
{
    private readonly IAppServices _appServices;
    private readonly INewMusicManager _musicManager;
    private readonly IBrowserService _browser;
    private readonly AppSnackbarViewModel _notificationViewModel;

    public SubscriptionNotificationHelper(IAppServices appServices, INewMusicManager musicManager, IBrowserService browser, AppSnackbarViewModel notificationViewModel)
    {
        _appServices = appServices;
        _musicManager = musicManager;
        _browser = browser;
        _notificationViewModel = notificationViewModel;
    }

    public void ShowOrHideAppNotification(bool isSignedIntoTidal)
    {
        var show = false;
        // The icon is set on every call, even when the snackbar ends up hidden.
        _notificationViewModel.FeatureIcon = ImageType.ExclamationCircle;
        if (_musicManager.SelectedMusicProvider is MusicProviderTypesEnum.Tidal && isSignedIntoTidal)
        {
            var subscription = _musicManager.TidalMusicManager.TidalUserSubscriptionManager.UserSubscription;
            // A missing subscription also counts. With a null subscription the comparison is null
            // against Active, which is unequal, so the warning is shown.
            if (subscription?.Status != TidalSubscriptionStatusEnum.Active)
            {
                show = true;
                UpdateNotification(FeatureResources.SubscriptionNotificationNoActiveTidal,
                    FeatureResources.SubscriptionNotificationTidalRecommendationBody, FeatureResources.GeneralGoToSubscriptions,
                    new GuardedRelayCommand(GoToCreateSubscription));
            }
        }

        // Visibility is written after the checks on every call. Any path that leaves show false
        // hides a snackbar that was shown earlier.
        _notificationViewModel.IsVisible = show;
    }

    /// <summary>
    /// The button is changed only when both text and command are supplied. Otherwise it keeps
    /// whatever text and command it had before.
    /// </summary>
    private void UpdateNotification(string title, string description, string buttonText = "", GuardedRelayCommand buttonCommand = null)
    {
        _notificationViewModel.Headline = title;
        _notificationViewModel.DescriptionTextVM.Text = description;
        if (!string.IsNullOrEmpty(buttonText) && buttonCommand is not null)
        {
            _notificationViewModel.PrimaryButtonViewModel.Text = buttonText;
            _notificationViewModel.PrimaryButtonViewModel.Command = buttonCommand;
        }
    }

    private void LoginToTidal()
    {
        _appServices.Navigation.Media.NavigateToTidalWelcome();
    }

    private async void GoToCreateSubscription()
    {
        await _browser.OpenUrlInBrowserAsync(@"https://offer.tidal.com/");
    }
}
