/*
 * Shows a page that asks the user to allow push notifications, with body text that includes a
 * privacy policy link. The primary Allow button records that the request view was shown and asks
 * the permission manager to prompt if needed. It logs a refusal and then navigates back. The
 * secondary Skip button records the skip and navigates back. The page hides the back button, and
 * the user leaves through these footer buttons.
 */
using System;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Application.Interfaces.Managers;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Constants;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Device;
using OneApp.Core.Models;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Common.Text;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Layouts.Archetypes.Coordinators.Setup;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Models.Permissions;
using OneApp.SharedPlatforms.Extensions;
using OneApp.Core.Enums;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Commands;
using OneApp.Logging;
using OneApp.Core.Models.Enums;
using StringExtensions = OneApp.Core.Extensions.StringExtensions;

namespace OneApp.PageModels.Features.Permissions
{
    public class PushNotificationPermissionDetailsPageViewModel : ContentArchetypeViewModel
    {
        /// <summary>
        /// Static logger shared by all instances; it records only a refused prompt.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PushNotificationPermissionDetailsPageViewModel));
        private readonly IAppServices _appServices;
        private readonly IPermissionManager _permissionManager;
        private IBrowserService _browserService;

        public PushNotificationPermissionDetailsPageViewModel(IAppServices appServices, IPermissionManager permissionManager, IBrowserService browserService)
        {
            _appServices = appServices;
            _permissionManager = permissionManager;
            _browserService = browserService;

            PageTitle = FeatureResources.PageTitlePermissionRequestPushNotification;

            // Break keywords in the resource text become newlines before the privacy tag is bound
            // to PrivacyPolicyClicked.
            var formattedText = new FormattedText(FeatureResources.PushMarketingPermissionRequestBody.ReplaceBreakKeywordsWithNewLines());
            formattedText.SetLink(StringExtensions.PrivacyLinkTag, new GuardedRelayCommand(PrivacyPolicyClicked));
            BodyTextVM = new BodyTextViewModel 
            {
                SpanText = formattedText
            };

            // Skip is the secondary footer button and Allow the primary one, each wrapped in a
            // GuardedRelayCommand.
            FooterViewModel.UseSecondaryButton(FeatureResources.GeneralSkip, new GuardedRelayCommand(SkipPermission));
            FooterViewModel.UsePrimaryButton(FeatureResources.GeneralAllow, new GuardedRelayCommand(RequestPermission));
        }

        public BodyTextViewModel BodyTextVM { get; }

        public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.NoBackButton;

        /// <summary>
        /// The shown flag is saved before the prompt is awaited, so it is stored whatever the user
        /// answers. Navigation follows once the prompt completes, whether or not the permission was
        /// granted.
        /// </summary>
        private async void RequestPermission()
        {
            _permissionManager.PermissionInfoStorage.SaveHasShownPushNotificationPermissionRequestView();
            
            var promptResult = await _permissionManager.TryRequestPermissionIfNeededAsync(PermissionTypesEnum.Notification);
            if (!promptResult.PermissionStatus.IsGranted)
            {
                _logger.Info("Did not grant permission from the prompt");
            }
            
            LeavePage();
        }

        private void SkipPermission()
        {
            // The skip is stored separately from the shown flag, which only RequestPermission
            // saves.
            _permissionManager.PermissionInfoStorage.SaveSkippedPushNotification();
            LeavePage();
        }
        
        private void LeavePage()
        {
            // Pops exactly one page, so both footer buttons return to the page that opened this
            // one.
            _appServices.Navigation.GoBack(1);
        }
        
        private void PrivacyPolicyClicked()
        {
            // The browser call is not awaited, so the handler returns at once and the page stays
            // as it is.
            _browserService.OpenUrlInBrowserAsync(LicenseConstants.PrivacyUrl);
        }
    }
}
