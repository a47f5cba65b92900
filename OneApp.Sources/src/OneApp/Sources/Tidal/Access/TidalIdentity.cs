/*
 * Holds the Tidal access token in memory, mirrors it in secure local storage and fetches it from
 * the account repository. The constructor restores the locally stored token and subscribes to
 * sign-out messages. TryLoadAccessTokenAsync always queries the repository on its first call or
 * when forced. Later it returns a still-valid cached token, or returns the cached value unchanged
 * during a 10-second back-off after the last query. A non-empty fetched token is stored; an
 * authentication error clears it. Sign-in and sign-out raise IsSignedIntoTidalChanged.
 */
using System;
using System.Threading.Tasks;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Services;
using OneApp.Utilities.Threading;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using OneApp.Sources.Tidal.Entities.Authentication;
using OneApp.Core.Interfaces.Managers.Music;

namespace OneApp.Sources.Tidal.Access;

public class TidalIdentity : ITidalIdentity
{
    private const string CloudStorageKey = "TidalCredentials";
    private const string AccessTokenStorageKey = "TidalAccessTokenDtoStorageKey";
    /// <summary>
    /// Records the time of each repository query, so calls made soon after a query reuse the cached
    /// value instead of querying again.
    /// </summary>
    private readonly TidalIdentityBackOffDeterminator _backoffDeterminator = new TidalIdentityBackOffDeterminator();
    private readonly Lazy<IAccountManager> _accountManager;
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<ISecuredDataProvider> _secureStorageService;
    private readonly Lazy<ITidalUserSubscriptionManager> _subscriptionManager;
    /// <summary>
    /// Stays false until the first repository query, so even a valid locally stored token is
    /// rechecked once.
    /// </summary>
    private bool _hasPerformedInitialCloudAuthenticationCheck;
    private TidalAccessToken _tidalAccessTokenDto;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TidalIdentity));

    public TidalIdentity(Lazy<IAccountManager> accountManager, Lazy<IRepository> repository, Lazy<ISecuredDataProvider> secureStorageService, Lazy<ITidalUserSubscriptionManager> subscriptionManager, ITinyMessengerHub messengerHub)
    {
        _accountManager = accountManager;
        _repository = repository;
        _secureStorageService = secureStorageService;
        _subscriptionManager = subscriptionManager;
        // This reads SecureStorageService, so that lazy dependency is resolved during
        // construction.
        LoadAuthentication();

        messengerHub.Subscribe<SignedOutMessage>(OnSignOutOfPrilaTorAccount);
    }

    public event EventHandler<bool> IsSignedIntoTidalChanged;

    public string UserId => _tidalAccessTokenDto?.UserId;

    public string CountryCode => _tidalAccessTokenDto?.CountryCode;

    public bool HasValidAccessToken => IsAccessTokenValid;
    private IAccountManager AccountManager => _accountManager.Value;
    private IRepository Repository => _repository.Value;
    private ISecuredDataProvider SecureStorageService => _secureStorageService.Value;
    /// <summary>
    /// With no token the lifted comparison yields false.
    /// </summary>
    private bool IsAccessTokenValid => _tidalAccessTokenDto?.Expiration > DateTime.UtcNow;
    private string AccessToken => _tidalAccessTokenDto?.AccessToken;

    public async Task<bool> SendTidalAuthenticationToCloudAsync(TidalAuthResult authResult)
    {
        // Without a user and a refresh token nothing is saved and false is returned.
        if (authResult.User != null && !string.IsNullOrEmpty(authResult.RefreshToken))
        {
            var tidalCredentialsSetting = new TidalCredentialsSettings
            {
                Username = authResult.User.Username,
                RefreshToken = authResult.RefreshToken
            };

            var didSaveSettings = await Repository.SaveSettingAsync(CloudStorageKey, tidalCredentialsSetting);
            if (didSaveSettings)
            {
                await TryLoadAccessTokenAsync();
                // The event reports signed in whether or not the token fetch just before it
                // succeeded.
                IsSignedIntoTidalChanged?.Invoke(this, true);
            }
            else
            {
                _logger.Error("Failed saving tidal settings to cloud");
            }

            return didSaveSettings;
        }

        _logger.Info("Does not have required information to store tidal credentials to cloud");
        return false;
    }

    public async Task<bool> IsAuthenticatedAsync()
    {
        return !string.IsNullOrEmpty(await TryLoadAccessTokenAsync());
    }

    public async Task<string> TryLoadAccessTokenAsync(bool forceCheckFromCloud = false)
    {
        // Example: a query at t returns no token; a call at t+4 s backs off and returns the cached
        // value; a call at t+12 s queries again.
        if (_hasPerformedInitialCloudAuthenticationCheck && !forceCheckFromCloud)
        {
            if (!string.IsNullOrEmpty(AccessToken) && IsAccessTokenValid)
            {
                return AccessToken;
            } 
            
            if (_backoffDeterminator.ShouldBackoff())
            {
                _logger.Debug(() => "Back off checking authentication in the cloud");
                return AccessToken;
            }
        }
        else
        {
            _logger.Debug(() => "First time check, makes a check in the cloud");
        }

        _hasPerformedInitialCloudAuthenticationCheck = true;

        _logger.Debug(() => "Trying to retrieve tidal accesstoken from RalviNex Cloud");
        var tidalAccessTokenDto = await Repository.GetTidalAccessTokenFromAccountAsync();
        // Every result, with or without a token, restarts the back-off window.
        _backoffDeterminator.SetLatestResult(tidalAccessTokenDto);

        if (!string.IsNullOrEmpty(tidalAccessTokenDto?.AccessToken))
        {
            // Only a non-empty token replaces the cached one.
            _tidalAccessTokenDto = tidalAccessTokenDto;
            StoreAuthenticationLocally(tidalAccessTokenDto);
            return AccessToken;
        }

        HandleErrorIfAny(tidalAccessTokenDto);
        // Callers get an empty string, not null, when no token was obtained.
        return string.Empty;
    }

    public async Task<bool> SignOutAsync()
    {
        // A failed cloud delete is only logged; local credentials are still cleared, and the
        // method always returns true.
        if (!await Repository.DeleteSettingAsync(CloudStorageKey))
        {
            _logger.Error($"Failed deleting settings in CLOUD, signing out of Tidal");
        }

        DeleteAuthentication();
        _subscriptionManager.Value.CleanUp();
        return true;
    }

    private void HandleErrorIfAny(TidalAccessToken tidalAccessTokenDto)
    {
        _logger.Debug(() => "No valid information, error=" + tidalAccessTokenDto?.Error);

        // Only an authentication error clears stored credentials; other errors leave the cached
        // token in place.
        if (tidalAccessTokenDto?.Error == TidalAccessTokenErrorsEnum.AuthenticationError)
        {
            DeleteAuthentication();
        }
    }

    private void OnSignOutOfPrilaTorAccount(SignedOutMessage message)
    {
        DeleteAuthentication();
    }

    private void StoreAuthenticationLocally(TidalAccessToken accessTokenDto)
    {
        SecureStorageService.Save(AccessTokenStorageKey, accessTokenDto);
    }

    private void LoadAuthentication()
    {
        _tidalAccessTokenDto = SecureStorageService.Load<TidalAccessToken>(AccessTokenStorageKey);
    }

    private void DeleteAuthentication()
    {
        _tidalAccessTokenDto = null;
        SecureStorageService.Delete(AccessTokenStorageKey);
        // Listeners are told signed out even if no token was held.
        IsSignedIntoTidalChanged?.Invoke(this, false);
    }
}
