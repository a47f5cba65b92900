/*
 * Starts each social provider's login and reports success as a bool. Apple, Microsoft and WeChat
 * return an ExternalProviderSignInResult, whose tokens HandleSignInResultAsync wraps in an
 * ExternalProviderToken and exchanges through the token requester. Google and Facebook finish
 * inside their own authenticators, and their bool is passed straight through. The constructor
 * subscribes to SignedOutMessage, so an app-wide sign-out also runs the Microsoft manager's
 * sign-out.
 */
using System;
using System.Net.NetworkInformation;
using OneApp.Cloud;
using OneApp.Cloud.Models.Auth;
using OneApp.Core.Interfaces.Managers.Social;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;

namespace OneApp.Managers.Social
{
    public class SocialLoginManager : ISocialLoginManager
    {
        private const string FacebookProviderName = "Facebook";
        private const string GoogleProviderName = "Google";
        /// <summary>
        /// These names go into ExternalProviderToken.Provider for the flows that go through
        /// HandleSignInResultAsync.
        /// </summary>
        private const string AppleProviderName = "Apple";
        private const string MicrosoftProviderName = "Microsoft";
        private const string WeChatProviderName = "WeChat";
        private const string AccessTokenStorageKey = "AccessTokenStorageKey";
        private readonly IGoogleAuthenticationManager _googleAuthenticationManager;
        private readonly IMicrosoftAuthenticationManager _microsoftAuthenticationManager;
        private readonly IAppleAuthenticationManager _appleAuthenticationManager;
        private readonly IWeChatAuthenticationManager _wechatAuthenticationManager;
        private readonly IOAuthTokenRequester _tokenRequester;
        private readonly ISocialWebAuthenticator _socialWebAuthenticator;

        /// <summary>
        /// The messenger hub isn't stored; it is used only for the sign-out subscription.
        /// </summary>
        public SocialLoginManager(
            IGoogleAuthenticationManager googleAuthenticationManager,
            IMicrosoftAuthenticationManager microsoftAuthenticationManager,
            IAppleAuthenticationManager appleAuthenticationManager,
            IWeChatAuthenticationManager wechatAuthenticationManager,
            ISocialWebAuthenticator socialWebAuthenticator,
            IOAuthTokenRequester tokenRequester,
            ITinyMessengerHub messengerHub)
        {
            _googleAuthenticationManager = googleAuthenticationManager;
            _microsoftAuthenticationManager = microsoftAuthenticationManager;
            _appleAuthenticationManager = appleAuthenticationManager;
            _wechatAuthenticationManager = wechatAuthenticationManager;
            _socialWebAuthenticator = socialWebAuthenticator;
            _tokenRequester = tokenRequester;

            messengerHub.Subscribe<SignedOutMessage>(SignOut);
        }

        // Shared instance of ILogger
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("SocialLoginManager");

        /// <summary>
        /// Can throw SocialSignInException when the provider returns a result that has neither
        /// token.
        /// </summary>
        public async Task<bool> PerformAppleLoginAsync()
        {
            _logger.Info("Starting Apple login process");
            ExternalProviderSignInResult appleSignInResult = await _appleAuthenticationManager.LogInAsync();

            return await HandleSignInResultAsync(appleSignInResult, AppleProviderName);
        }

        /// <summary>
        /// No token exchange here: GoogleAuthenticationManager hands its access token to token
        /// storage itself.
        /// </summary>
        public async Task<bool> PerformGoogleLoginAsync()
        {
            _logger.Info("Starting Google login process");
            return await _googleAuthenticationManager.LogInAsync();
        }

        /// <summary>
        /// Like Google, the Facebook flow stores its own token, so this only relays the bool.
        /// </summary>
        public async Task<bool> PerformFacebookLoginAsync()
        {
            _logger.Info("Starting Facebook login process");
            return await _socialWebAuthenticator.FacebookLoginAsync();
        }

        /// <summary>
        /// Same path as Apple, but labelled with MicrosoftProviderName.
        /// </summary>
        public async Task<bool> PerformMicrosoftLoginAsync()
        {
            _logger.Info("Starting Microsoft login process");
            ExternalProviderSignInResult googleSignInResult = await _microsoftAuthenticationManager.LogInAsync();

            return await HandleSignInResultAsync(googleSignInResult, MicrosoftProviderName);
        }

        /// <summary>
        /// Same path as Apple, but labelled with WeChatProviderName.
        /// </summary>
        public async Task<bool> PerformWeChatLoginAsync()
        {
            _logger.Info("Starting WeChat login process");
            ExternalProviderSignInResult wechatSignInResult = await _wechatAuthenticationManager.LogInAsync();

            return await HandleSignInResultAsync(wechatSignInResult, WeChatProviderName);
        }

        /// <summary>
        /// AllowRegistration is sent as the text "False" from bool.ToString(), and RequestOrigin is
        /// always "OneApp".
        /// </summary>
        private static ExternalProviderToken CreateExternalProviderTokenDto(string accessToken, string idToken, string authenticationContext, string provider)
        {
            return new()
            {
                Token = accessToken,
                IdentityToken = idToken,
                Provider = provider,
                AllowRegistration = false.ToString(),
                AuthenticationContext = authenticationContext,
                RequestOrigin = "OneApp",
            };
        }

        /// <summary>
        /// Either token is enough: a null AccessToken with a non-empty IdToken returns true.
        /// </summary>
        private static bool SignInResultHasToken(ExternalProviderSignInResult signInResult)
        {
            return !string.IsNullOrEmpty(signInResult.AccessToken) || !string.IsNullOrEmpty(signInResult.IdToken);
        }

        /// <summary>
        /// A null result returns false. A result with a token is exchanged, and the method returns
        /// true unless the exchange reports IsError. A result with neither token throws
        /// SocialSignInException with the sign-in error title and the provider's error message, if
        /// any.
        /// </summary>
        private async Task<bool> HandleSignInResultAsync(ExternalProviderSignInResult signInResult, string providerName)
        {
            if (signInResult is not null)
            {
                if (SignInResultHasToken(signInResult))
                {
                    _logger.Info("Got external access token. Convert it to RalvinexCloud access token");
                    ExternalProviderToken tokenDto = CreateExternalProviderTokenDto(signInResult.AccessToken, signInResult.IdToken, signInResult.AuthenticationContext, providerName);
                    AuthenticationResult r = await _tokenRequester.AuthenticateByExternalProviderAsync(tokenDto);

                    return !r.IsError;
                }
                else
                {
                    throw new SocialSignInException(null, false, Strings.FeatureResources.WelcomeViewSignInErrorTitle, signInResult.Error?.ErrorMessage);
                }
            }
            return false;
        }

        /// <summary>
        /// async void, so the messenger can't await the sign-out or observe its failures.
        /// </summary>
        private async void SignOut(SignedOutMessage obj)
        {
            await _microsoftAuthenticationManager.SignOutAsync();
        }
    }
}
