/*
 * Keeps the signed-in user's access token and email, plus an optional impersonation record, across
 * secured storage and plain preferences. The token is loaded on first read of AccessToken, falling
 * back to a legacy store and moving the token out of it. While an impersonation record exists, its
 * token is returned instead of the user's own. Both sign-in paths write the token to secured
 * storage and the email to preferences, and DeleteAccessToken clears the token, the email and the
 * impersonation record.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Text.Json;
using IdentityModel.Client;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Accounts;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;

namespace OneApp.Managers
{
    public class AccessTokenStorage : IAccessTokenStorage
    {
        internal const string AccessTokenStorageKey = "AccessTokenStorageKey";
        internal const string ImpersonationStorageKey = "ImpersonationStorageKey";
        private const string CurrentEmailStorageKey = "CurrentEmailStorageKey";
        private const string LockedOutErrorDescription = "locked out";

        private static readonly ILogger Logger = LoggerFactory.CreateLogger("AccessTokenStorage");

        private readonly Lazy<IStorageService> _storageService;
        private readonly Lazy<ISecuredDataProvider> _secureStorage;

        /// <summary>
        /// Cached token. Null means not loaded yet, so the AccessToken getter reads storage. If
        /// storage is empty it stays null, and every later read goes back to storage.
        /// </summary>
        private string _accessToken;

        public AccessTokenStorage(Lazy<IStorageService> storageService, Lazy<ISecuredDataProvider> secureStorage)
        {
            _storageService = storageService;
            _secureStorage = secureStorage;
        }

        public string AccessToken
        {
            get
            {
                if (_accessToken == null)
                {
                    LoadAccessTokenFromStorage();
                    LoadEmailFromStorage();
                }

                // If an impersonation record exists, its token wins even when the user's own token
                // is null. The record is read and parsed twice here, once for IsImpersonator and
                // once for Impersonator.
                return IsImpersonator ? Impersonator?.AccessToken : _accessToken;
            }
            set => _accessToken = value;
        }

        public string CurrentEmail { get; set; }

        public Impersonator Impersonator
        {
            get
            {
                // Nothing is cached, so each access reads secured storage and parses the JSON
                // again.
                var impersonationAsJson = SecureStorage.Load<string>(ImpersonationStorageKey);
                Impersonator result = null;

                if (!string.IsNullOrEmpty(impersonationAsJson))
                {
                    try
                    {
                        // Malformed JSON becomes null instead of throwing, which makes
                        // IsImpersonator false.
                        result = JsonSerializer.Deserialize<Impersonator>(impersonationAsJson);
                    }
                    catch
                    {
                        result = null;
                    }
                }
                else
                {
                    return null;
                }

                return result;
            }
        }

        public bool IsImpersonator => Impersonator != null;

        private IStorageService StorageService => _storageService.Value;

        private ISecuredDataProvider SecureStorage => _secureStorage.Value;

        public bool IsSignedIn()
        {
            if (AccessToken == null)
            {
                LoadAccessTokenFromStorage();
                LoadEmailFromStorage();
            }

            // An empty token counts as signed out, just like null.
            return !string.IsNullOrEmpty(AccessToken);
        }

        public bool ProcessSocialSignIn(string accessToken)
        {
            if (!string.IsNullOrEmpty(accessToken))
            {
                // Sign-in succeeds only when the token carries an "email" claim. ReadJwtToken
                // throws on a token that is not a well-formed JWT, and nothing here catches that.
                var retrievedUsername = RetrieveEmailFromAccessTokenIfAny(accessToken);
                if (!string.IsNullOrEmpty(retrievedUsername))
                {
                    StoreValidSignInData(accessToken, retrievedUsername);
                    return true;
                }
            }

            Logger.Error("Error signing in...");
            return false;
        }

        public AuthenticationResult ProcessTokenResponse(TokenResponse response, string username)
        {
            var result = new AuthenticationResult();

            // A present access token takes precedence, even if the response also reports an error.
            if (response.AccessToken != null)
            {
                Logger.Info("Obtained access token");
                result.AuthenticationToken = response.AccessToken;
                StoreValidSignInData(response.AccessToken, username);
            }
            else if (response.IsError)
            {
                var errorDescription = TryGetErrorDescription(response);
                Logger.Error($"Error signing in. Error {response.Error}, description={errorDescription}, reason {response.HttpErrorReason}, code {response.HttpStatusCode}");
                result.IsCredentialsError = true;
                // The whole description must match, ignoring case. "Locked Out" matches, but
                // "account locked out" does not.
                var isAccountLocked = LockedOutErrorDescription.Equals(errorDescription, StringComparison.InvariantCultureIgnoreCase);
                if (isAccountLocked)
                {
                    result.ErrorMessage = FeatureResources.SignInErrorLockedOut;
                }
                else if (response.Exception?.IsNoNetworkException() == true)
                {
                    result.ErrorMessage = FeatureResources.SignInNoNetwork;
                    // A network failure is not a credentials problem, so the flag set just above
                    // is cleared again.
                    result.IsCredentialsError = false;
                }
                else
                {
                    result.ErrorMessage = FeatureResources.SignInErrorMessage;
                }

                result.IsLockedOut = isAccountLocked;
            }
            else
            {
                // With neither a token nor an error, IsCredentialsError keeps its default value.
                Logger.Error($"Error signing in. No error message returned, reason {response.HttpErrorReason}, code {response.HttpStatusCode}");
                result.ErrorMessage = FeatureResources.SignInUnknownError;
            }

            return result;
        }

        /// <summary>
        /// Clears the in-memory values first, then the email preference, the stored token and the
        /// impersonation record. The method always returns true.
        /// </summary>
        public bool DeleteAccessToken()
        {
            AccessToken = null;
            CurrentEmail = null;
            StorageService.DeletePreference(CurrentEmailStorageKey);

            SecureStorage.Delete(AccessTokenStorageKey);

            DeleteImpersonator();

            return true;
        }

        public bool IsMatchingCurrentAccessToken(string accessTokenToCheck)
        {
            // The comparison is ordinal and ignores case. While impersonating, the check is made
            // against the impersonator's token.
            return !String.IsNullOrWhiteSpace(accessTokenToCheck) &&
                   AccessToken != null && accessTokenToCheck.Equals(AccessToken, StringComparison.OrdinalIgnoreCase);
        }

        public void SaveImpersonator(Impersonator impersonator)
        {
            // The JSON saved here is the format the Impersonator getter parses back.
            SecureStorage.Save(ImpersonationStorageKey, JsonSerializer.Serialize(impersonator));
        }

        public void DeleteImpersonator()
        {
            SecureStorage.Delete(ImpersonationStorageKey);
        }

        private void StoreValidSignInData(string accessToken, string usernameOrEmail)
        {
            // The token is persisted before the in-memory fields are set. The email goes to plain
            // preferences, not secured storage.
            SecureStorage.Save(AccessTokenStorageKey, accessToken);

            AccessToken = accessToken;
            CurrentEmail = usernameOrEmail;
            StorageService.SavePreference(CurrentEmailStorageKey, CurrentEmail);
        }

        private string TryGetErrorDescription(TokenResponse response)
        {
            try
            {
                // ReSharper disable once StringLiteralTypo
                return response.TryGet("error_description") ?? string.Empty;
            }
            catch (Exception e)
            {
                Logger.Error("Failed to obtain error description from TokenResponse. ErrorMessage = " + e.Message);
            }

            return string.Empty;
        }

        private void LoadAccessTokenFromStorage()
        {
            // This goes through the setter, so _accessToken holds whatever secured storage
            // returned, which may be null.
            AccessToken = SecureStorage.Load<string>(AccessTokenStorageKey);
            if (string.IsNullOrEmpty(_accessToken))
            {
                // Fallback for tokens kept in the legacy store as a JSON string, for example
                // "\"abc\"" deserializes to abc. The token is saved to secured storage and then
                // removed from the legacy store, so this branch runs at most once per stored
                // token.
                var accessTokenAsJson = LegacySecureStorage.Load(AccessTokenStorageKey);

                if (!string.IsNullOrEmpty(accessTokenAsJson))
                {
                    AccessToken = JsonSerializer.Deserialize<string>(accessTokenAsJson);
                    // next time, store into new Secure Storage
                    SecureStorage.Save(AccessTokenStorageKey, _accessToken);
                    // Remove the token from the legacy storage
                    LegacySecureStorage.Remove(AccessTokenStorageKey);
                    Logger.Info("Getting access token from legacy storage (Old app)");
                }
            }

            // Only whether a token exists is logged, never its value.
            Logger.Debug(() => "AccessToken loaded: " + !string.IsNullOrEmpty(_accessToken));
        }

        private void LoadEmailFromStorage()
        {
            // A missing preference becomes an empty string, so CurrentEmail is not null after a
            // load.
            CurrentEmail = StorageService.LoadPreference(CurrentEmailStorageKey, default(string)) ?? string.Empty;
        }

        private string RetrieveEmailFromAccessTokenIfAny(string accessToken)
        {
            if (!string.IsNullOrEmpty(accessToken))
            {
                // Takes the first "email" claim's value, or an empty string when there is none.
                return new JwtSecurityTokenHandler().ReadJwtToken(accessToken).Claims.FirstOrDefault(x => x.Type == "email")?.Value ?? string.Empty;
            }

            return string.Empty;
        }
    }
}
