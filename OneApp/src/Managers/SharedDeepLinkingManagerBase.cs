/*
 * Base for platform deep-link managers. It owns a link handler built from the injected services
 * and gives subclasses two operations: checking whether a URL is a supported app link, and trying
 * to route it. Routing runs only for a non-empty URL while the user counts as signed in.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Helpers;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Api;

namespace OneApp.Managers
{
    public abstract class SharedDeepLinkingManagerBase
    {
        private readonly Lazy<IAuthenticationManager> _authenticationManager;
        private readonly TidalDeepLinkHandler _tidalDeepLinkHandler;

        public SharedDeepLinkingManagerBase(IAppServices appServices, ITinyMessengerHub tinyMessengerHub, INewMusicManager newMusicManager, Lazy<ITidalApi> tidalApi, Lazy<IAuthenticationManager> authenticationManager)
        {
            _authenticationManager = authenticationManager;
            _tidalDeepLinkHandler = new TidalDeepLinkHandler(appServices, tinyMessengerHub, newMusicManager, tidalApi);
        }

        private IAuthenticationManager AuthenticationManager => _authenticationManager.Value;

        protected bool IsSupportedAppLink(string url)
        {
            return _tidalDeepLinkHandler.IsValidAppLink(url);
        }

        protected async Task<bool> PerformUrlRedirectIfPossibleAsync(string url)
        {
            if (!string.IsNullOrEmpty(url) && IsSignedIn())
            {
                // Returns true only when the handler reports it handled the URL. An empty URL, no
                // sign-in or an unhandled link all yield false.
                if (await _tidalDeepLinkHandler.HandleDeeplinkingUrlIfPossibleAsync(url))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsSignedIn()
        {
            // Signed in here means the authentication manager reports automatic sign-in at
            // application start. The first call here also resolves the Lazy wrapper.
            return AuthenticationManager.IsAutomaticallySignedInOnApplicationStart();
        }
    }
}
