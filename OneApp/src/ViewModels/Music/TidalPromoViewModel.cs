/*
 * Drives a Tidal promotion page. The constructor builds fixed button, label and checkmark-bullet
 * view models from localized resources, and the commands open web pages inside the app, publish an
 * analytics message or navigate to the Tidal welcome screen. Load and Unload bracket the page's
 * lifetime: Load applies the campaign state once and then listens for changes to the session's
 * campaign-redirect flag. When that flag is true, the trial and login buttons lose their text and
 * the continue button gets it, so the page switches to a continue-only flow.
 */
using System;
using Microsoft.Maui.Controls;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Custom;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Navigation;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Models.Messages;
using OneApp.Strings;

namespace OneApp.ViewModels.Music
{
    public class TidalPromoViewModel : ControlViewModelBase
    {
        #region Private Members
        private readonly IBrowserService _browserService;
        private readonly IAppServices _appServices;
        private readonly INewMusicManager _musicManager;
        private readonly ITinyMessengerHub _tinyMessengerHub;
        #endregion

        #region Life cycle
        public TidalPromoViewModel(IBrowserService browserService, IAppServices appServices, INewMusicManager musicManager, ITinyMessengerHub tinyMessengerHub)
        {
            _browserService = browserService;
            _appServices = appServices;
            _musicManager = musicManager;
            _tinyMessengerHub = tinyMessengerHub;

            // Each button carries its own command. The two entry buttons get their text here, and
            // SetupCampaignButtons later blanks it.
            NavigateToTrialStartButtonVM = new ButtonViewModel() { Command = new Command(NavigateToTidalTrialStart), Text = FeatureResources.StartFreeTidalTrialButton };
            NavigateToTidalLoginButtomVM = new ButtonViewModel { Command = new Command(NavigateToTidalLogin), Text = FeatureResources.AlreadyHaveTidalAccountButton };
            // This button has no text until SetupCampaignButtons runs, which happens only once the
            // campaign-redirect flag is true.
            NavigateToTidalLoginAfterReturningFromCampaignButtomVM = new ButtonViewModel { Command = new Command(ProceedAfterTidalCampaign) };

            HeaderExplanationTextLabelVM = new LabelViewModel(true) { Text = FeatureResources.TidalServiceDescriptionLabel };
            TidalSubscriptionLabelVM = new LabelViewModel(true) { Text = FeatureResources.ExperienceTidalFreeTrialLabel };
            FindOutMoreLabelVM = new LabelViewModel(true) { Text = FeatureResources.FindOutMoreLabel };

            OnlyAvailableTroughTidalLabelVM = new LabelViewModel(false) { Text = FeatureResources.TidalAppAvailabilityLabel };
            // One image view model instance is shared by all eight bullet and product rows, so a
            // change to it shows on every row.
            CheckmarkImageVM = new CustomImageViewModel() { ImageType = ImageType.IconCheckmark };

            // Some texts are passed through ReplaceBreakKeywordsWithNewLines before display, while
            // the others are shown as stored in the resources.
            BulletLabelVM1 = new ImageLabelViewModel()
            {
                TextVM = new LabelViewModel(true) { Text = FeatureResources.TracksInLosslessLabel.ReplaceBreakKeywordsWithNewLines() },
                ImageVM = CheckmarkImageVM
            };

            BulletLabelVM2 = new ImageLabelViewModel()
            {
                TextVM = new LabelViewModel(true) { Text = FeatureResources.BrandedPlaylistsLabel },
                ImageVM = CheckmarkImageVM
            };

            BulletLabelVM3 = new ImageLabelViewModel()
            {
                TextVM = new LabelViewModel(true) { Text = FeatureResources.TidalFavouriteButtonBullet.ReplaceBreakKeywordsWithNewLines() },
                ImageVM = CheckmarkImageVM
            };

            BulletLabelVM4 = new ImageLabelViewModel()
            {
                TextVM = new LabelViewModel(true) { Text = FeatureResources.AdFreeOfflineListeningLabel },
                ImageVM = CheckmarkImageVM
            };

            BulletLabelVM5 = new ImageLabelViewModel()
            {
                TextVM = new LabelViewModel(true) { Text = FeatureResources.PersonalisedContentLabel.ReplaceBreakKeywordsWithNewLines() },
                ImageVM = CheckmarkImageVM
            };

            ProductNameLabelVM1 = new ImageLabelViewModel()
            {
                TextVM = new LabelViewModel(true) { Text = FeatureResources.SupportForHeadphonesLabel },
                ImageVM = CheckmarkImageVM
            };

            ProductNameLabelVM2 = new ImageLabelViewModel()
            {
                TextVM = new LabelViewModel(true) { Text = FeatureResources.SupportForBluetoothSpeakersLabel },
                ImageVM = CheckmarkImageVM
            };

            ProductNameLabelVM3 = new ImageLabelViewModel()
            {
                TextVM = new LabelViewModel(true) { Text = FeatureResources.ProductSupportAllAudioProductsLabel },
                ImageVM = CheckmarkImageVM
            };

            ProductSupportDescription = new LabelViewModel(true) { Text = FeatureResources.ProductSupportDescriptionLabel };
            OnlyAvailableForNewUsersLabelVM = new LabelViewModel(true) { Text = FeatureResources.NewUserValidityLabel };
            TidalSupportedProductsLabelVM = new LabelViewModel(true) { Text = FeatureResources.SupportedProductsLabel };

            // The find-out-more action is exposed as a bare command with its own text label,
            // rather than as a ButtonViewModel.
            NavigateToFindOutMoreCommand = new Command(NavigateToTidalFindOutMore);
            NavigateToFAQTextVM = new LabelViewModel(true) { Text = FeatureResources.FindOutMoreLabel };

            LearnMoreLabelVM = new LabelViewModel(true) { Text = FeatureResources.SeeSupportedProductsLabel };
        }

        public LabelViewModel LearnMoreLabelVM { get; }

        #endregion

        #region Bindable properties
        public ButtonViewModel NavigateToTrialStartButtonVM { get; }
        public ButtonViewModel NavigateToTidalLoginButtomVM { get; }
        public ButtonViewModel NavigateToTidalLoginAfterReturningFromCampaignButtomVM { get; }
        public LabelViewModel HeaderExplanationTextLabelVM { get; }
        public LabelViewModel TidalSubscriptionLabelVM { get; }
        public LabelViewModel TidalSupportedProductsLabelVM { get; }
        public LabelViewModel FindOutMoreLabelVM { get; }
        public LabelViewModel OnlyAvailableTroughTidalLabelVM { get; }
        public LabelViewModel OnlyAvailableForNewUsersLabelVM { get; }
        public LabelViewModel ProductSupportDescription { get; }
        public Command NavigateToFindOutMoreCommand { get; }
        public CustomImageViewModel CheckmarkImageVM { get; }
        public ImageLabelViewModel BulletLabelVM1 { get; }
        public ImageLabelViewModel BulletLabelVM2 { get; }
        public ImageLabelViewModel BulletLabelVM3 { get; }
        public ImageLabelViewModel BulletLabelVM4 { get; }
        public ImageLabelViewModel BulletLabelVM5 { get; }
        public ImageLabelViewModel ProductNameLabelVM1 { get; }
        public ImageLabelViewModel ProductNameLabelVM2 { get; }
        public ImageLabelViewModel ProductNameLabelVM3 { get; }
        public LabelViewModel NavigateToFAQTextVM { get; }

        #endregion

        #region Public methods
        /// <summary>
        /// Applies the current campaign state before subscribing, so a flag that is already set on
        /// entry is reflected without waiting for an event. Each Load must be matched by one
        /// Unload; two Loads subscribe the handler twice, and it then runs twice per change.
        /// </summary>
        public void Load()
        {
            UpdatePromoPageForCampaign();

            _musicManager.TidalMusicManager.SessionInformation.HasRedirectedToAppFromCampaignChanged += OnRedirectedFromCampaignChanged;
        }

        public void Unload()
        {
            // Removes the handler added by Load, so the session no longer calls back into this
            // view model once the page is gone.
            _musicManager.TidalMusicManager.SessionInformation.HasRedirectedToAppFromCampaignChanged -= OnRedirectedFromCampaignChanged;
        }
        #endregion


        #region Private methods
        /// <summary>
        /// Publishes the campaign analytics message before awaiting the browser, so the message is
        /// sent even if opening the page fails. Because this is an async void command, the caller
        /// does not observe the await.
        /// </summary>
        private async void NavigateToTidalTrialStart()
        {
            _tinyMessengerHub.Publish(TidalAnalyticsMessage.EnteringTIDALCampaign());

            // Opens the fixed campaign address inside the app rather than in an external browser.
            await _browserService.OpenUrlInBrowserAsync("https://offer.tidal.com/campaigns/661d36d5bee5e60e5a711b98", AppBrowserLaunchMode.SameApp);
        }

        private async void NavigateToTidalFindOutMore()
        {
            await _browserService.OpenUrlInBrowserAsync(FaqConstants.TidalFAQLink, AppBrowserLaunchMode.SameApp);
        }

        /// <summary>
        /// Both the login button and the post-campaign continue button end up here.
        /// </summary>
        private void NavigateToTidalLogin()
        {
            _appServices.Navigation.Media.NavigateToTidalWelcome();
        }

        private void ProceedAfterTidalCampaign()
        {
            NavigateToTidalLogin();
        }

        /// <summary>
        /// Ignores the event arguments and rereads the flag from the session on each call.
        /// </summary>
        private void OnRedirectedFromCampaignChanged(object sender, EventArgs e)
        {
            UpdatePromoPageForCampaign();
        }

        private void UpdatePromoPageForCampaign()
        {
            // Only a true flag changes anything. When the flag is false, the texts keep whatever
            // they last held, so a page that has already switched stays in its campaign layout.
            if (_musicManager.TidalMusicManager.SessionInformation.HasRedirectedToAppFromCampaign)
            {
                SetupCampaignButtons();
            }
        }

        private void SetupCampaignButtons()
        {
            // For example, with the flag true at Load, the continue button shows GeneralContinue
            // while the trial and login buttons show empty strings; their commands stay attached.
            NavigateToTidalLoginAfterReturningFromCampaignButtomVM.Text = FeatureResources.GeneralContinue;

            NavigateToTrialStartButtonVM.Text = string.Empty;
            NavigateToTidalLoginButtomVM.Text = string.Empty;
        }

        #endregion
    }
}
