/*
 * Decides which banner the music page's snackbar shows for the selected streaming provider and
 * product, and writes it into the shared AppSnackbarViewModel. ShowOrHideAppNotificationAsync is
 * the entry point. For Tidal it first refreshes subscription data and then checks, in order, the
 * subscription, Mozart software compatibility, and BNR-capable but incompatible products. Every
 * other provider only gets a check for a portable product. Each branch that shows a banner fills
 * text, commands and icon through UpdateNotification before setting IsVisible, and the button
 * commands wrap private methods that open an external app, a browser page or the software update
 * screen.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Authentication;
using OneApp.Core.Models.FaqSections;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Media;
using OneApp.Services;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.Helpers.Media
{
    public class MusicNotificationHelper
    {
        public MusicNotificationHelper(
            IAppServices appServices,
            IAppManagers appManagers,
            INewMusicManager musicManager,
            IBrowserService browser,
            AppSnackbarViewModel notificationViewModel)
        {
            _appServices = appServices;
            _appManagers = appManagers;
            _musicManager = musicManager;
            _browser = browser;
            _notificationViewModel = notificationViewModel;
        }

        /// <summary>
        /// The subscription refresh is awaited before ShowTidalNotification, so the status read
        /// there reflects the latest data. Every provider value other than Tidal goes to the Deezer
        /// check.
        /// </summary>
        public async Task ShowOrHideAppNotificationAsync(bool isSignedIntoTidal)
        {
            if (_musicManager.SelectedMusicProvider == MusicProviderTypesEnum.Tidal)
            {
                await _musicManager.TidalMusicManager.TidalUserSubscriptionManager.UpdateSubscriptionDataAsync();
                ShowTidalNotification(isSignedIntoTidal);
            }
            else
            {
                ShowOrHideDeezerNotification();
            }
        }

        private void ShowOrHideDeezerNotification()
        {
            // Comparing with true treats a null selected product as not portable, so with no
            // product selected the banner is hidden.
            if (_appManagers.ProductManager.SelectedProduct?.IsPortableProduct == true)
            {
                // The secondary command is passed as null and the secondary text keeps its empty
                // default, which clears any secondary button left over from an earlier Tidal
                // banner.
                UpdateNotification(
                    FeatureResources.GeneralProductNotSupported.SafeFormat(_appManagers.ProductManager.SelectedProduct.ProductInfo.FriendlyName),
                    FeatureResources.NotificationCannotPlayOnSelectedProduct.SafeFormat(_musicManager.SelectedMusicProvider),
                    FeatureResources.GeneralOpenPlaceholderText.SafeFormat(_musicManager.SelectedMusicProvider),
                    new GuardedRelayCommand(GoToDeezerApp),
                    secondaryButtonCommand: null,
                    imageType: ImageType.streaming_logo_deezer);

                _notificationViewModel.IsVisible = true;
            }
            else
            {
                _notificationViewModel.IsVisible = false;
            }
        }

        private void ShowTidalNotification(bool isSignedIntoTidal)
        {
            var selectedMusicProviderType = _musicManager.SelectedMusicProvider;
            // Without a product or a sign-in this returns without touching IsVisible, so the
            // snackbar keeps whatever visibility it already had.
            if (_appManagers.ProductManager.SelectedProduct == null || !isSignedIntoTidal)
            {
                return;
            }

            // A null UserSubscription counts as not subscribed and gets this banner. Because the
            // branches are tested in order, an unsubscribed user on an incompatible product sees
            // only the subscription banner.
            if (isSignedIntoTidal && !(_musicManager.TidalMusicManager.TidalUserSubscriptionManager.UserSubscription?.Status == TidalSubscriptionStatusEnum.Subscribed))
            {
                UpdateNotification(
                    FeatureResources.SubscriptionNotificationNoActiveTidal,
                    FeatureResources.SubscriptionNotificationTidalRecommendationBody,
                    FeatureResources.GeneralGoToSubscriptions,
                    new GuardedRelayCommand(GoToCreateSubscription),
                    imageType: ImageType.streaming_logo_tidal);

                _notificationViewModel.IsVisible = true;
            }
            else if (_appManagers.ProductManager.SelectedProduct.IsMozartProduct() &&
                     !TidalCompatibilityDeterminator.IsProductTidalCompatible(_appManagers.ProductManager.SelectedProduct))
            {
                UpdateNotification(
                    FeatureResources.TidalProductSoftwareNotSupportedText.SafeFormat(_appManagers.ProductManager.SelectedProduct.ProductInfo.FriendlyName),
                    FeatureResources.TidalProductNeedsSoftwareUpdateText,
                    FeatureResources.AppVersionCheckNewerVersionAvailableUpdate,
                    new GuardedRelayCommand(GoToSoftwareUpdate),
                    imageType: ImageType.streaming_logo_tidal);

                _notificationViewModel.IsVisible = true;
            }
            else if (_appManagers.ProductManager.SelectedProduct.ProductType.Capabilities.BnrCapabilities.SupportsBnr &&
                     !TidalCompatibilityDeterminator.IsProductTidalCompatible(_appManagers.ProductManager.SelectedProduct))
            {
                UpdateNotification(
                    FeatureResources.GeneralProductNotSupported.SafeFormat(_appManagers.ProductManager.SelectedProduct.ProductInfo.FriendlyName),
                    FeatureResources.NotificationCannotPlayOnSelectedProduct.SafeFormat(selectedMusicProviderType),
                    FeatureResources.SupportedProductsText,
                    new GuardedRelayCommand(GoToTidalFAQ),
                    FeatureResources.GeneralOpenPlaceholderText.SafeFormat(selectedMusicProviderType),
                    new GuardedRelayCommand(GoToTidalApp),
                    imageType: ImageType.streaming_logo_tidal);

                _notificationViewModel.IsVisible = true;
            }
            else
            {
                _notificationViewModel.IsVisible = false;
            }
        }

        /// <summary>
        /// Every field of the view model is overwritten on each call, so the defaults (empty text,
        /// null command, ImageType.none) reset any part the new banner doesn't use.
        /// </summary>
        private void UpdateNotification(
            string title,
            string description,
            string buttonText = "",
            GuardedRelayCommand? buttonCommand = null,
            string secondaryButtonText = "",
            GuardedRelayCommand? secondaryButtonCommand = null,
            ImageType imageType = ImageType.none)
        {
            _notificationViewModel.Headline = title;
            _notificationViewModel.DescriptionTextVM.Text = description;
            _notificationViewModel.PrimaryButtonViewModel.Text = buttonText;
            _notificationViewModel.PrimaryButtonViewModel.Command = buttonCommand;
            _notificationViewModel.SecondaryButtonViewModel.Text = secondaryButtonText;
            _notificationViewModel.SecondaryButtonViewModel.Command = secondaryButtonCommand;
            _notificationViewModel.FeatureIcon = imageType;
        }

        private void GoToTidalApp()
        {
            _appServices.ExternalApp.OpenTidalApp();
        }

        private void GoToDeezerApp()
        {
            _appServices.ExternalApp.OpenDeezerApp();
        }

        /// <summary>
        /// The FAQ link opens in an external browser, not inside the app.
        /// </summary>
        private async void GoToTidalFAQ()
        {
            await _browser.OpenUrlInBrowserAsync(FaqConstants.TidalFAQLink, AppBrowserLaunchMode.External);
        }

        private void GoToSoftwareUpdate()
        {
            // The JabberId is read from the product selected when the button is tapped, not the
            // one selected when the banner was built.
            _appServices.Navigation.NavigateToCheckSoftwareUpdate(_appManagers.ProductManager.SelectedProduct.ProductInfo.JabberId);
        }

        /// <summary>
        /// Opens the subscription offer page in an external browser.
        /// </summary>
        private async void GoToCreateSubscription()
        {
            await _browser.OpenUrlInBrowserAsync("https://offer.tidal.com/", AppBrowserLaunchMode.External);
        }

        private readonly IAppServices _appServices;
        private readonly IAppManagers _appManagers;
        private readonly INewMusicManager _musicManager;
        private readonly IBrowserService _browser;
        /// <summary>
        /// The snackbar view model is only written here. Its visibility and contents persist
        /// between calls until another branch overwrites them.
        /// </summary>
        private readonly AppSnackbarViewModel _notificationViewModel;
    }
}
