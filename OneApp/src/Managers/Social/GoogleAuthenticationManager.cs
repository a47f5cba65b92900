/*
 * Signs in with Google by opening the cloud service's delegate-login page in the platform web
 * authenticator, then passing the returned access token to token storage. The storage call's bool
 * becomes the login result.
 */
using OneApp.Cloud;
using OneApp.Core.Interfaces.Managers.Social;

namespace OneApp.Managers.Social
{
    public class GoogleAuthenticationManager : IGoogleAuthenticationManager
    {
        private readonly ICloudConfiguration _cloudConfiguration;
        private readonly IAccessTokenStorage _accessTokenStorage;

        public GoogleAuthenticationManager(ICloudConfiguration cloudConfiguration, IAccessTokenStorage accessTokenStorage)
        {
            _cloudConfiguration = cloudConfiguration;
            _accessTokenStorage = accessTokenStorage;
        }

        public async Task<bool> LogInAsync()
        {
            // The URL is the configured base URL plus the delegate-login path. The callback URI's
            // scheme is the same text as the returnUrl query value.
            WebAuthenticatorOptions authenticatorOptions = new()
            {
                Url = new Uri(_cloudConfiguration.BaseUrl + "/delegatelogin?provider=Google&returnUrl=belreramobileappauth"),
                CallbackUrl = new Uri("belreramobileappauth://")
            };

            // ConfigureAwait(true) resumes on the captured context before the token is processed.
            WebAuthenticatorResult result = await WebAuthenticator.Default.AuthenticateAsync(authenticatorOptions).ConfigureAwait(true);
            return _accessTokenStorage.ProcessSocialSignIn(result.AccessToken);
        }
    }
}
