/*
 * Signs in with Facebook by opening the cloud service's delegate-login page in the platform web
 * authenticator. The returned access token goes to token storage, and the storage call's bool is
 * the login result.
 */
using OneApp.Cloud;
using OneApp.Core.Interfaces.Managers.Social;

namespace OneApp.Managers.Social
{
    public class SocialWebAuthenticator : ISocialWebAuthenticator
    {
        private readonly ICloudConfiguration _cloudConfig;
        private readonly IAccessTokenStorage _accessTokenStorage;

        public SocialWebAuthenticator(ICloudConfiguration cloudConfig, IAccessTokenStorage accessTokenStorage)
        {
            _cloudConfig = cloudConfig;
            _accessTokenStorage = accessTokenStorage;
        }

        public async Task<bool> FacebookLoginAsync()
        {
            // Uses the same callback scheme as the Google flow; only the provider query value
            // differs.
            WebAuthenticatorOptions authenticatorOptions = new()
            {
                Url = new Uri(_cloudConfig.BaseUrl + "/delegatelogin?provider=Facebook&returnUrl=belreramobileappauth"),
                CallbackUrl = new Uri("belreramobileappauth://"),
            };

            // No ConfigureAwait here, so the continuation uses the default await behaviour of
            // resuming on the captured context.
            WebAuthenticatorResult result = await WebAuthenticator.Default.AuthenticateAsync(authenticatorOptions);
            return _accessTokenStorage.ProcessSocialSignIn(result.AccessToken);
        }
    }
}
