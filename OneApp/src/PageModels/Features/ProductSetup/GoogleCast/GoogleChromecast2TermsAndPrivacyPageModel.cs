/*
 * Terms and privacy consent page for a product's cast feature. The product is resolved the same
 * two ways as on the main cast page: from the setup conductor in pair or add setups, otherwise
 * from a jabber ID parameter. The description text carries two link tags that open policy pages in
 * the browser. Accept sends the acceptance to the product, then advances setup, or outside setup
 * moves on to the help-improve page or returns to product info. Decline skips ahead in setup or
 * returns to product info.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.ChromeCast;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Setup;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;

namespace OneApp.PageModels.Features.ProductSetup.GoogleCast
{
    /// <summary>
    /// Defines the <see cref="GoogleChromecast2TermsAndPrivacyPageModel" />.
    /// </summary>
    public class GoogleChromecast2TermsAndPrivacyPageModel : ContentArchetypeViewModel
    {
        public const string JabberIdKey = "JabberIdKey";
        private readonly IAppServices _appServices;
        private readonly IBrowserService _browserService;
        private readonly IAppManagers _appManagers;
        private IProduct? _product;
        public FormattedText TermsAndPrivacyDescription { get; }
        /// <summary>
        /// Back navigation is always hidden, so the page can only be left through Accept, Decline
        /// or the links.
        /// </summary>
        public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Gone;

        public GoogleChromecast2TermsAndPrivacyPageModel(IAppServices appServices, IBrowserService browserService, IAppManagers appManagers)
        {
            _appServices = appServices;
            _browserService = browserService;
            _appManagers = appManagers;
            PageTitle = string.Empty;

            TermsAndPrivacyDescription = new FormattedText(FeatureResources.GoogleCast20TermsAndPrivacyDescription);
            // Each tag in the description is bound to a command that opens its page in the
            // browser's secure authentication UI mode.
            TermsAndPrivacyDescription.SetLink(StringExtensions.TermsLinkTag, new AsyncRelayCommand(OpenChromecastTermsLinkAsync));
            TermsAndPrivacyDescription.SetLink(StringExtensions.PrivacyLinkTag, new AsyncRelayCommand(OpenChromecastPrivacyLinkAsync));
            FooterViewModel.UseSecondaryButton(FeatureResources.GeneralDecline, new AsyncRelayCommand(DeclineAsync));
            FooterViewModel.UseHeroButton(FeatureResources.GeneralAccept, new AsyncRelayCommand(AcceptAsync));
        }

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // Resolve product from product info jabber ID (use jabberId as productId in this case)
            if (IsFromSetup())
            {
                if (SetupConductor.Parameters?.Product is { } product)
                {
                    _product = product;
                }
            }
            else if (parameters.TryGetValue(JabberIdKey, out var jabberId) && !string.IsNullOrEmpty(jabberId))
            {
                _product = _appManagers.ProductList.ResolveByJabberId(jabberId);
            }

            return base.OnViewInitializedAsync(parameters);
        }

        private bool IsFromSetup() => SetupConductor.Parameters?.StartType is SetupStartType.ProductPair or SetupStartType.ProductAdd;

        private Task DeclineAsync()
        {
            if (IsFromSetup())
            {
                // Decline in setup advances with the skip flags true, true, false, false, whereas
                // Accept passes all false.
                return SetupConductor.NextComponentAsync(TaskParams.CreateSkipComponentsParameter(true, true, false, false));
            }
            GoBackToProductInfo();
            return Task.CompletedTask;
        }

        private async Task AcceptAsync()
        {
            // Acceptance runs before the mode check, so a failure notification from it can appear
            // in either mode.
            var isSuccess = await AcceptTermsAndConditionsAsync();
            if (IsFromSetup())
            {
                // In setup the flow advances whatever the acceptance result, with no components
                // skipped.
                await SetupConductor.NextComponentAsync(TaskParams.CreateSkipComponentsParameter(false, false, false, false));
            }
            else if (isSuccess)
            {
                // On success outside setup, a success notice is shown and the flow continues to
                // the help-improve page for the same jabber ID.
                _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.GoogleCast20ReadyToCast, NotificationType.Success));
                _appServices.Navigation.NavigateToGoogleChromecast2HelpImprove(_product?.ProductInfo?.JabberId);
            }
            else
            {
                // Reached on a failed acceptance or when no product was resolved. After the error
                // notice, the page returns to product info.
                _appServices.Notification.ShowNotification(new NotificationMessage(Strings.FeatureResources.GeneralError, NotificationType.Error));
                GoBackToProductInfo();
            }
        }

        private Task OpenChromecastTermsLinkAsync() => _browserService.OpenUrlInBrowserAsync("https://www.google.com/policies/", AppBrowserLaunchMode.SecureWebAuthenticationUI);

        private Task OpenChromecastPrivacyLinkAsync() => _browserService.OpenUrlInBrowserAsync("https://support.google.com/chromecastbuiltin/answer/6076570", AppBrowserLaunchMode.SecureWebAuthenticationUI);

        private async Task<bool> AcceptTermsAndConditionsAsync()
        {
            if (_product is not null)
            {
                using (PageLoader.CreateLoadingScope())
                {
                    // Sends setup info marked as accepted. A missing cast source gives false.
                    var result = await (_product?.Sources.ChromeCast?.AcceptTermsAndConditionsAsync(new ChromeCastSetupInfo() { HasAcceptedTermsAndConditions = true }) ?? Task.FromResult(false));
                    _logger.Info($"result for activating Chromecast is {result}");
                    if (!result)
                    {
                        _appServices.Notification.ShowNotification(new NotificationMessage(Strings.FeatureResources.GeneralError, NotificationType.Error));
                    }
                    return result;
                }
            }

            // With no product nothing is sent, and false is returned without a notification from
            // this method.
            return false;
        }

        private void GoBackToProductInfo()
        {
            _appServices.Navigation.NavigateBackToProductInfo();
        }
    }
}
