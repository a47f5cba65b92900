/*
 * Resolves a Deezer access token and caches it. It looks first in device secure storage and,
 * failing that, signs in with credentials kept in the cloud repository. GetAccessTokenAsync is the
 * only method that fills the cache; it runs under an async lock and, once a token is resolved,
 * starts LoadUserInformationAsync in the background to set UserId and IsPremiumUser. SignOut and
 * Reset clear the cache and the stored token, and messenger messages call Reset so the next
 * request resolves afresh.
 */
using System;
using System.Threading.Tasks;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.ConnectedAudio.Security;
using OneApp.Logging;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models.Message;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.Sources.Deezer.Access
{
    public class DeezerIdentityFromCloudManager : IDeezerIdentity
    {
        /// <summary>
        /// Key of the token cached in device secure storage; CloudStorageKey names the credential
        /// setting held in the cloud repository.
        /// </summary>
        private const string StorageKey = "DeezerToken";
        private const string CloudStorageKey = "DeezerCredentials";
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeezerIdentityFromCloudManager));
        /// <summary>
        /// Serializes GetAccessTokenAsync so concurrent callers share one resolution instead of
        /// each signing in against the cloud.
        /// </summary>
        private readonly AsyncLock _lock = new AsyncLock();
        private readonly Lazy<ITinyMessengerHub> _messengerHub;
        private readonly Lazy<IRepository> _repository;
        private readonly Lazy<ISecuredDataProvider> _secureStorageService;
        private readonly Lazy<IDeezerApi> _deezerApi;
        /// <summary>
        /// Null means not resolved yet, and the next GetAccessTokenAsync looks it up; empty means
        /// resolved as signed out and is returned as is; any other value is the token.
        /// </summary>
        private string _accessToken;



        public DeezerIdentityFromCloudManager(Lazy<ITinyMessengerHub> messengerHub,
            Lazy<IRepository> repository,
            Lazy<ISecuredDataProvider> secureStorageService,
            Lazy<IDeezerApi> deezerApi)
        {
            _messengerHub = messengerHub;
            _repository = repository;
            _secureStorageService = secureStorageService;
            _deezerApi = deezerApi;
            // Reading MessengerHub forces the lazy hub to be created here, because the
            // subscriptions below need it during construction.
            MessengerHub.ThrowIfParameterIsNull(nameof(MessengerHub));

            // Sign-in and sign-out only clear state, so the next token request resolves again; a
            // refresh message also starts that resolution at once.
            MessengerHub.Subscribe<SignedOutMessage>(_ => Reset());
            MessengerHub.Subscribe<SignedInMessage>(_ => Reset());
            MessengerHub.Subscribe<DeezerRefreshTokenMessage>(_ => Reset(true));
        }

        public string UserId { get; private set; }

        public bool IsPremiumUser { get; private set; }

        private IRepository Repository => _repository.Value;

        private ITinyMessengerHub MessengerHub => _messengerHub.Value;

        private ISecuredDataProvider SecureStorageService => _secureStorageService.Value;

        public bool HasValidAccessToken
        {
            get { return !string.IsNullOrEmpty(_accessToken); }
        }

        public async Task<string> GetAccessTokenAsync()
        {
            using (await _lock.LockAsync())
            {
                // An empty string counts as cached too, so after a failed sign-in no further cloud
                // attempt is made until Reset sets the field back to null.
                if (_accessToken is not null)
                {
                    return _accessToken;
                }

                //let's first check if we have access token from last session
                _accessToken = SecureStorageService.Load<string>(StorageKey);

                if (_accessToken == null)
                {
                    //we remember credentials but not the access token,
                    //so we're trying to get the access token from the cloud
                    var cloudCredentials = await Repository.GetSettingAsync<CredentialDto>(CloudStorageKey);

                    // With no cloud credentials, the empty result is cached and returned before
                    // the background user load starts.
                    if (cloudCredentials == null)
                    {
                        _accessToken = string.Empty;
                        return _accessToken;
                    }

                    _accessToken = await Repository
                        .AuthenticateWithDeezerAsync(cloudCredentials.Username, cloudCredentials.Password);

                    //remove cloud stored credentials if we cannot authenticate with them
                    if (string.IsNullOrEmpty(_accessToken))
                    {
                        await Repository.DeleteSettingAsync(CloudStorageKey);
                        SignOut();
                    }
                    else
                    {
                        SecureStorageService.Save(StorageKey, _accessToken);
                    }
                }

                // User details load in the background so the token is returned without waiting;
                // failures are only logged.
                BackgroundTask.RunNonBlocking(LoadUserInformationAsync(), ex => { _logger.Error(ex, "Failed getting user information"); });
            }

            return _accessToken;
        }

        public async Task LoadUserInformationAsync()
        {
            // Reads the token as it stands when the task starts; a null or empty token clears the
            // user fields.
            if (!string.IsNullOrEmpty(_accessToken))
            {
                var userInfo = await _deezerApi.Value.User.GetInfoAsync();
                UserId = userInfo?.Id.ToString();
                // A null result leaves Status null, so the pattern fails and the user counts as
                // not premium.
                IsPremiumUser = userInfo?.Status is UserStatus.Premium or UserStatus.PremiumPlusElite;

                _logger.Info($"Deezer user info from cloud {userInfo?.Status}");
            }
            else
            {
                UserId = null;
                IsPremiumUser = false;
            }
        }

        public async Task<bool> IsAuthenticatedAsync()
        {
            return !string.IsNullOrEmpty(await GetAccessTokenAsync());
        }

        public void SignOut()
        {
            _accessToken = string.Empty;
            UserId = null;
            IsPremiumUser = false;
            SecureStorageService.Delete(StorageKey);
        }

        public void Reset(bool refreshToken = false)
        {
            _accessToken = null;
            UserId = null;
            IsPremiumUser = false;
            // Deleting the stored token makes the next resolution skip secure storage and go to
            // the cloud credentials.
            SecureStorageService.Delete(StorageKey);

            if (refreshToken)
            {
                BackgroundTask.RunNonBlocking(RefreshTokenAsync(), true);
            }
        }

        private async Task RefreshTokenAsync()
        {
            // Uses the locked resolution path and announces a new sign-in only when a token was
            // obtained.
            if (!string.IsNullOrEmpty(await GetAccessTokenAsync()))
            {
                MessengerHub.Publish(new DeezerSignedInMessage());
            }
            else
            {
                _logger.Warn("Unable to refresh token and data will not be updated");
            }
        }
    }
}
