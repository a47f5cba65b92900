/*
 * Backs the Tidal welcome page. It sets the welcome image and text and adds footer buttons that
 * open the Tidal sign-in URL or the FAQ link in a Safari web-page sheet. Internal or debug builds
 * get an extra footer button that navigates to the temporary sign-in page instead. On internal iOS
 * builds, GoToSignIn first shows a prompt and opens the browser only if the user chooses to go on.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.Sources.Tidal.Utilities;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Music
{
    public class TidalWelcomePageViewModel : ImageContentArchetypeViewModel
    {
        private readonly IAppServices _appServices;
        private readonly IBrowserService _browser;
        private readonly TidalSignInProvider _signInProvider;

        private string _tidalWelcomeText;

        public string PageTitleText { get; } = FeatureResources.TidalWelcomeHeader;

        /// <summary>
        /// Break keywords in the resource text are turned into new lines once, when the view model
        /// is created.
        /// </summary>
        public string PageDescriptionText { get; } = FeatureResources.TidalWelcomeDescription.ReplaceBreakKeywordsWithNewLines();

        public TidalWelcomePageViewModel(IAppServices appServices, IAppManagers appManagers, IBrowserService browser)
        {
            _appServices = appServices;
            _browser = browser;
            // The sign-in URL used by GoToSignIn comes from this provider, built on the account
            // manager.
            _signInProvider = new TidalSignInProvider(appManagers.Account);

            ImageAspect = ImageAspect.WidescreenSquished;
            ImageType = Core.Models.Images.ImageType.Welcome_Tidal;

            FooterViewModel.UseHeroButton(FeatureResources.GeneralSignIn, new GuardedRelayCommand(GoToSignIn));

            NavigateToFAQButtonVM = new ButtonViewModel
            {
                Command = new CommunityToolkit.Mvvm.Input.RelayCommand(NavigateToFAQ),
                Text = FeatureResources.FindOutMoreLabel,
            };

            // Uses IsInternalOrDebug, so debug builds get this extra button too, while the iOS
            // prompt in GoToSignIn checks IsInternal only.
            if (StaticBuildTypeManager.IsInternalOrDebug)
            {
                FooterViewModel.UsePrimaryButton(AppCenter.Text("Debug/app center workaround sign in"), new GuardedRelayCommand(GoToTemporarySignIn));
            }
        }

        public string TidalWelcomeText
        {
            get => _tidalWelcomeText;
            private set => Set(ref _tidalWelcomeText, value);
        }

        public ButtonViewModel NavigateToFAQButtonVM { get; }

        private async void GoToSignIn()
        {
            // Both conditions must hold: an internal build running on iOS.
            if (StaticBuildTypeManager.IsInternal && _appServices.DeviceInformation.PlatformType == PlatformType.iOS)
            {
                var proceed = await _appServices.Dialog.ShowPromptAsync(
                    AppCenter.Text("On iOS, you cannot sign into Tidal this way, using an AppCenter app. Use the temporary button instead."),
                    AppCenter.Text("Note!"),
                    AppCenter.Text("try anyway"));

                // Declining the prompt returns without opening the browser; accepting falls
                // through to the normal sign-in URL.
                if (!proceed)
                {
                    return;
                }
            }

            await _browser.OpenUrlInBrowserAsync(_signInProvider.SignInUrl, AppBrowserLaunchMode.SafariWebPageSheet);
        }

        private async void NavigateToFAQ()
        {
            await _browser.OpenUrlInBrowserAsync(FaqConstants.TidalFAQLink, AppBrowserLaunchMode.SafariWebPageSheet);
        }

        private void GoToTemporarySignIn()
        {
            _appServices.Navigation.Media.NavigateToTidalTemporarySignIn();
        }
    }
}
