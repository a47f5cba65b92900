/*
 * Recognizes Tidal deep links by checking the URL against two known redirect addresses and acts on
 * each one. A sign-in link has its authorization code read from the query string and exchanged
 * through the Tidal API, with a loading overlay shown while the call runs. On success the app
 * selects Tidal as the music provider and navigates to the main tab view. A campaign link only
 * selects Tidal and flags the session as having arrived from a campaign. Classifying a URL also
 * publishes an analytics message, so every check of a matching link has that side effect.
 */
using System;
using System.Threading.Tasks;
using System.Web;
using OneApp.Application.Interfaces.Services;
using OneApp.Logging;
using OneApp.Pages;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Models.Messages;
using OneApp.Strings;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product.Media;

namespace OneApp.Helpers
{
    public class TidalDeepLinkHandler
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TidalDeepLinkHandler));

        private enum TidalAppLinksEnum
        {
            NotTidalAppLink,
            SignedIn,
            StartedCampaign
        }

        private const string TidalSignInCodeQueryParameterKey = "code";

        private readonly IAppServices _appServices;
        private readonly INewMusicManager _newMusicManager;
        private readonly ITinyMessengerHub _tinyMessengerHub;
        /// <summary>
        /// Lazy so the Tidal API is created only when a sign-in link is handled.
        /// </summary>
        private readonly Lazy<ITidalApi> _tidalApi;
        
        
        public TidalDeepLinkHandler(IAppServices appServices, ITinyMessengerHub tinyMessengerHub, INewMusicManager newMusicManager, Lazy<ITidalApi> tidalApi)
        {
            _tinyMessengerHub = tinyMessengerHub;
            _appServices = appServices;
            _tidalApi = tidalApi;
            _newMusicManager = newMusicManager;
        }

        private ITidalApi TidalApi => _tidalApi.Value;
        
        /// <summary>
        /// Uses the same classification as handling, so calling this method also publishes the
        /// analytics message for a matching URL.
        /// </summary>
        public bool IsValidAppLink(string url) => GetAppLinkTypeIfAny(url) != TidalAppLinksEnum.NotTidalAppLink;
        
        
        /// <summary>
        /// Returns true for any recognized link, even when the sign-in fails or the code is
        /// missing, because the result only says the link was of a known type.
        /// </summary>
        public async Task<bool> HandleDeeplinkingUrlIfPossibleAsync(string url)
        {
            switch (GetAppLinkTypeIfAny(url))
            {
                case TidalAppLinksEnum.SignedIn:
                    await HandleTidalSignedInAsync(url);
                    return true;
                case TidalAppLinksEnum.StartedCampaign:
                    HandleTidalStartedCampaign();
                    return true;
                default:
                    return false;
            }
        }

        private void HandleTidalStartedCampaign()
        {
            _newMusicManager.SetSelectedMusicProviderAsync(MusicProviderTypesEnum.Tidal);
            // Sets the session flag right after starting the provider change.
            _newMusicManager.TidalMusicManager.SessionInformation.HasRedirectedToAppFromCampaign = true;
            // For now when Tidal set up campaigns, we do not need to take the user to Tidal; simply set the selected music provider
        }

        private async Task HandleTidalSignedInAsync(string url)
        {
            var authorizationCode = TryExtractCodeFromUrl(url);

            // With an empty or missing code the method does nothing: no overlay, no dialog and no
            // log entry.
            if (!string.IsNullOrEmpty(authorizationCode))
            {
                try
                {
                    OverlayView.Instance.OverlayViewModel.IsLoading = true;
                    var success = await TidalApi.Authentication.SignInAsync(authorizationCode);
                    if (success)
                    {
                        // The overlay is hidden before the provider change and navigation, not
                        // after them.
                        OverlayView.Instance.OverlayViewModel.IsLoading = false;
                        await _newMusicManager.SetSelectedMusicProviderAsync(MusicProviderTypesEnum.Tidal);
                        _appServices.Navigation.NavigateToMainTabView();
                    }
                    else
                    {
                        // The overlay stays visible while the failure dialog is awaited and is
                        // hidden only after the dialog returns.
                        await _appServices.Dialog.ShowMessageAsync(FeatureResources.GeneralSignInFailed);
                        OverlayView.Instance.OverlayViewModel.IsLoading = false;
                    }
                }
                catch (Exception e)
                {
                    // Exceptions from sign-in, the provider change or navigation are logged and
                    // swallowed, and the overlay is reset so it does not stay on screen.
                    _logger.Error(e, "Error handling tidal sign in");
                    OverlayView.Instance.OverlayViewModel.IsLoading = false;
                }
            }
        }
        
        private TidalAppLinksEnum GetAppLinkTypeIfAny(string url)
        {
            // Checks for the sign-in address first, so a URL containing both addresses is treated
            // as a sign-in. Matching ignores case, and a null URL matches neither check.
            if (url?.Contains(OneApp.Sources.Tidal.UniversalLinkIdentifiers.TidalRedirectUrl,
                    StringComparison.CurrentCultureIgnoreCase) == true)
            {
                _tinyMessengerHub.Publish(TidalAnalyticsMessage.UserLoggedInSuccessfully());
                return TidalAppLinksEnum.SignedIn;
            }

            if (url?.Contains(OneApp.Sources.Tidal.UniversalLinkIdentifiers.TidalCampaignRedirectUrl,
                    StringComparison.CurrentCultureIgnoreCase) == true)
            {
                _tinyMessengerHub.Publish(TidalAnalyticsMessage.AccountCreatedTroughCampaign());
                return TidalAppLinksEnum.StartedCampaign;
            }

            return TidalAppLinksEnum.NotTidalAppLink;
        }
        
        private string TryExtractCodeFromUrl(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                var uriBuilder = new UriBuilder(url);
                // Reads the "code" value from the query, so "...?code=abc&state=x" yields "abc".
                // When the parameter is absent the indexer returns null, which the caller treats
                // the same as an empty string.
                return HttpUtility.ParseQueryString(uriBuilder.Query)[TidalSignInCodeQueryParameterKey];
            }

            return string.Empty;
        }
    }
}
