/*
 * Talks to the identity server's token, userinfo and revocation endpoints under the configured
 * BaseUrl, using IdentityModel extension methods on one HttpClient with a 20-second timeout. Both
 * sign-in paths end in ProcessTokenResponse, which hands the token response to IAccessTokenStorage
 * and turns any exception into a generic sign-in error result. External-provider errors are mapped
 * from the server's error description to SocialSignInException or a plain Exception. Token
 * validation contacts the server only for the token the storage holds as current.
 */
using System.Net;
using System.Net.Http;
using System.Text.Json;
using IdentityModel.Client;
using OneApp.Cloud.Models.Auth;
using OneApp.Core.Models.Accounts;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.Cloud;

public class OAuthTokenRequester : IOAuthTokenRequester
{
	/// <summary>
	/// Grant type sent in place of a standard OAuth grant for external-provider sign-in.
	/// </summary>
	private const string CustomGrant = "externalprovider";
	private const string Scopes = "welvevel openid welvevel2 profile";
	/// <summary>
	/// Guards AuthenticateByExternalProviderAsync; the lock scope covers the request, the error
	/// mapping and the token processing.
	/// </summary>
	private readonly AsyncLock _authenticateByExternalProviderLock = new();
	private readonly IAccessTokenStorage _accessTokenStorage;
	private readonly HttpClient _client;
	private readonly ICloudConfiguration _cloudConfiguration;

	public OAuthTokenRequester(ICloudConfiguration appConfiguration, IAccessTokenStorage accessTokenStorage)
	{
		_cloudConfiguration = appConfiguration;
		_accessTokenStorage = accessTokenStorage;
		_client = new HttpClient
		{
			Timeout = TimeSpan.FromSeconds(20)
		};
	}

	public async Task<AuthenticationResult> AuthenticateByExternalProviderAsync(ExternalProviderToken token)
	{
		using (await _authenticateByExternalProviderLock.LockAsync())
		{
			string url = _cloudConfiguration.BaseUrl + "/identity/connect/token";

			// Each external-token field goes out as a form parameter whose key matches the JSON
			// names in ExternalProviderTokenDto.
			TokenResponse response = await _client.RequestTokenAsync(new TokenRequest
			{
				Address = url,
				GrantType = CustomGrant,
				ClientId = _cloudConfiguration.ClientId,
				ClientSecret = _cloudConfiguration.ClientSecret,
				Parameters =
				{
					{ "scope", Scopes },
					{ "token", token.Token },
					{ "identityToken", token.IdentityToken },
					{ "provider", token.Provider },
					{ "allowRegistration", token.AllowRegistration },
					{ "emailMarketing", token.EmailMarketing },
					{ "authenticationContext", token.AuthenticationContext },
					{ "requestOrigin", token.RequestOrigin },
					{
						"acceptedMainlandChinaOverseasTransferAndStoragePolicy",
						token.AcceptedMainlandChinaOverseasTransferAndStoragePolicy
					},
					{
						"acceptedMainlandChinaBelletroProcessingPolicy",
						token.AcceptedMainlandChinaBelletroProcessingPolicy
					}
				}
			});

			// HandleErrorResponse throws on every branch, so callers see an exception describing
			// the server's error.
			if (response.IsError)
			{
				TokenResponseError errorResponse = new TokenResponseError
				{
					Error = response.Error,
					ErrorDescription = response.ErrorDescription
				};

				HandleErrorResponse(errorResponse, token);

				return new AuthenticationResult
				{
					ErrorMessage = FeatureResources.SignInUnknownError
				};
			}

			// On success the raw JSON body is parsed again to get the Email field, which becomes
			// the username passed to storage.
			AccessTokenResponse? tokenResponse = JsonSerializer.Deserialize<AccessTokenResponse>(response.Raw);

			return ProcessTokenResponse(response, tokenResponse!.Email);
		}
	}

	public async Task<AuthenticationResult> AuthenticateByUserNameAndPasswordAsync(string username, string password)
	{
		string url = _cloudConfiguration.BaseUrl + "/identity/connect/token";
		// Resource owner password grant; the scopes come from configuration rather than the fixed
		// Scopes constant, and this path takes no lock.
		TokenResponse response = await _client.RequestPasswordTokenAsync(new PasswordTokenRequest
		{
			Address = url,
			ClientId = _cloudConfiguration.ClientId,
			ClientSecret = _cloudConfiguration.ClientSecret,
			Scope = _cloudConfiguration.Scopes,
			UserName = username,
			Password = password
		});
		PerfTrace.TimeMark("SignIn", "Call from server done");
		return ProcessTokenResponse(response, username);
	}

	public async Task<AccessTokenValidationResult> IsTokenValidAsync(string accessTokenToCheck)
	{
		// Only the token the storage reports as current is checked; any other token yields Unknown
		// without a request.
		if (_accessTokenStorage.IsMatchingCurrentAccessToken(accessTokenToCheck))
		{
			string url = _cloudConfiguration.BaseUrl + "/identity/connect/userinfo";

			try
			{
				UserInfoResponse userInfoResponse = await _client.GetUserInfoAsync(new UserInfoRequest
				{
					Address = url,
					Token = accessTokenToCheck
				});

				// The 401 check must come before IsError, because an unauthorized response also
				// sets IsError and would otherwise be reported as FailedToDetermine.
				if (userInfoResponse.HttpStatusCode == HttpStatusCode.Unauthorized)
				{
					return AccessTokenValidationResult.Invalid;
				}

				if (userInfoResponse.IsError)
				{
					return AccessTokenValidationResult.FailedToDetermine;
				}

				// A successful response with no claims counts as invalid.
				return userInfoResponse.Claims.Any()
					? AccessTokenValidationResult.Valid
					: AccessTokenValidationResult.Invalid;
			}
			catch (Exception)
			{
				return AccessTokenValidationResult.Unknown;
			}
		}

		return AccessTokenValidationResult.Unknown;
	}

	public async Task<bool> RevokeTokenAsync(string tokenToRevoke)
	{
		string url = _cloudConfiguration.BaseUrl + "/identity/connect/revocation";

		try
		{
			TokenRevocationResponse response = await _client.RevokeTokenAsync(new TokenRevocationRequest
			{
				Address = url,
				ClientId = _cloudConfiguration.ClientId,
				ClientSecret = _cloudConfiguration.ClientSecret,
				Token = tokenToRevoke
			});

			// An error response and a thrown exception both report false, so callers cannot tell a
			// network failure from a rejected revocation.
			return !response.IsError;
		}
		catch (Exception)
		{
			return false;
		}
	}

	/// <summary>
	/// Maps the part of ErrorDescription before the first colon: "ERR_NOTREGISTERED:details" gives
	/// a SocialSignInException with true, while an unlisted code such as "ERR_OTHER" gives a plain
	/// Exception with both error fields. Split always returns at least one element, so the else
	/// branch runs only when ErrorDescription is null.
	/// </summary>
	private void HandleErrorResponse(TokenResponseError errorResponse, ExternalProviderToken token)
	{
		String[]? splitted = errorResponse.ErrorDescription?.Split(':');

		if (splitted?.Length >= 1)
		{
			switch (splitted[0])
			{
				case "ERR_INCOMPLETEUSER":
					throw new SocialSignInException(token, false,
						FeatureResources.WelcomeviewNotEnoughInfoTitle,
						FeatureResources.WelcomeviewNotEnoughInfoMessage);

				case "ERR_NOTREGISTERED":
					throw new SocialSignInException(token, true);

				case "ERR_ACCOUNTCLOSED":
					throw new SocialSignInException(token, false,
						FeatureResources.WelcomeviewAccountIsLockedTitle,
						FeatureResources.WelcomeviewAccountIsLockedMessage);

				case "ERR_ENVIRONMENTACCESS":
					throw new SocialSignInException(token, false,
						FeatureResources.RegisterNotAllowedOnEnvironmentTitle,
						FeatureResources.RegisterNotAllowedOnEnvironment);

				default:
					throw new Exception($"Error: {errorResponse.Error}. ErrorDescription: {errorResponse.ErrorDescription}");
			}
		}
		else
		{
			throw new Exception($"Error: {errorResponse?.Error}. ErrorDescription: {errorResponse?.ErrorDescription}");
		}
	}

	/// <summary>
	/// Any failure inside storage surfaces as the generic sign-in error message rather than an
	/// exception.
	/// </summary>
	private AuthenticationResult ProcessTokenResponse(TokenResponse tokenResponse, string username)
	{
		try
		{
			return _accessTokenStorage.ProcessTokenResponse(tokenResponse, username);
		}
		catch (Exception)
		{
			return new AuthenticationResult
			{
				ErrorMessage = FeatureResources.SignInUnknownError
			};
		}
	}
}
