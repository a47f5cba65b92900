/*
 * Handles the account endpoints: it exchanges a sign-in code for tokens, reads the signed-in user
 * and reads their subscription. User and token calls go to a separate auth host whose URLs are
 * built once from a configurable base, while subscription lookups go through the base class's
 * PerformRequestAsync. Sign-in posts an authorization-code form with a PKCE verifier, hands the
 * result to the identity object and then forces a token reload, so that later GetUserAsync calls
 * can find the new token.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Models.Authentication;
using OneApp.Core.Models.Http;
using OneApp.Logging;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Constants;
using OneApp.Sources.Tidal.Entities.Authentication;
using OneApp.Sources.Tidal.Utilities;

namespace OneApp.Sources.Tidal.Api.Clients;

public class TidalAuthenticateApiClient (IHttpRequestExecutor httpRequestExecutor, ITidalIdentity identity, IAppConfiguration appConfiguration)
    : TidalApiClientBase(httpRequestExecutor, identity)
{
    // The auth host is set from outside through the environment variable ONEAPP_TIDAL_AUTH_URL.
    private static readonly string AuthBaseUrl = OneApp.Configuration.CloudConfigurationBase.Setting("ONEAPP_TIDAL_AUTH_URL", "https://auth.tidal.com/v1").TrimEnd('/');
    /// <summary>
    /// Static initializers run in text order, so AuthBaseUrl is already trimmed here and the
    /// appended paths never produce a double slash.
    /// </summary>
    private static readonly string AuthUrl = $"{AuthBaseUrl}/oauth2/token";
    private static readonly string UserUrl = $"{AuthBaseUrl}/user";
    
    private readonly IAppConfiguration _appConfiguration = appConfiguration;
    private readonly ITidalIdentity _tidalIdentity = identity;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TidalAuthenticateApiClient));

    public async Task<TidalUser> GetUserAsync(CancellationToken cancellationToken = default)
    {
        // The token is loaded without the true flag that SignInAsync passes after a fresh sign-in.
        var accessToken = await _tidalIdentity.TryLoadAccessTokenAsync();

        if (accessToken != null)
        {
            var request = new Request($"{UserUrl}?access_token={accessToken}");
            return await HttpRequestExecutor
                .GetAsync<TidalUser>(request, cancellationToken);
        }

        throw new NullReferenceException("No tidal authentication token to retrieve user detail");
    }

    public async Task<bool> SignInAsync(string tidalCode, CancellationToken cancellationToken = default)
    {
        // A null or empty code is rejected before any request is sent.
        if (string.IsNullOrEmpty(tidalCode))
        {
            throw new Exception("No tidal code to authenticate with");
        }

        // With the S256 method, the verifier from TidalSignInProvider must be the one whose
        // challenge began this sign-in, or the token exchange fails.
        var requestContent = new FormUrlEncodedContent([
            new KeyValuePair<string, string>("client_id", TidalConstants.TidalClientId),
            new KeyValuePair<string, string>("scope", "r_usr+w_usr"),
            new KeyValuePair<string, string>("state", "null"),
            new KeyValuePair<string, string>("grant_type", "authorization_code"),
            new KeyValuePair<string, string>("redirect_uri", "https://cloud.vendor.example/applinks/tidal/signedin"),
            new KeyValuePair<string, string>("restrictSignup", "true"),
            new KeyValuePair<string, string>("code_challenge_method", "S256"),
            new KeyValuePair<string, string>("code_verifier", TidalSignInProvider.CodeVerifier),
            new KeyValuePair<string, string>("code", tidalCode)
        ]);

        var request = new RequestWithContent<HttpContent>(AuthUrl, requestContent);

        var authenticateResult = await HttpRequestExecutor.PostAsync<TidalAuthResult>(request, cancellationToken);

        if (authenticateResult != null)
        {
            var didAuthenticateWithCloud = await _tidalIdentity.SendTidalAuthenticationToCloudAsync(authenticateResult);

            // The reload runs even when the cloud hand-off returned false, and its result does not
            // change the return value.
            await _tidalIdentity.TryLoadAccessTokenAsync(true);

            return didAuthenticateWithCloud;
        }

        // A null token response returns false without contacting the cloud.
        return false;
    }

    public async Task<TidalUserSubscription> GetSubscriptionInfoAsync()
    {
        var subscriptionResult = await PerformRequestAsync<TidalSubscriptionResult>($"users/{UserId}/subscription");

        if (subscriptionResult == null)
        {
            _logger.Error("Failed to check for TIDAL user subscription");
        }

        return new TidalUserSubscription(subscriptionResult);
    }
}
