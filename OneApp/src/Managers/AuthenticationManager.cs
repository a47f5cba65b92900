/*
 * Manages the app's sign-in state around the stored access token: signing in with username and
 * password, restoring a session at start-up, signing out with token revocation, and registering
 * sign-ins with the backend. Services are held as Lazy values and resolved on first use through
 * the private properties. The constructor subscribes to hub messages, so a DeleteTokenMessage runs
 * DeleteTokens and a NotAuthenticatedMessage starts a background check that either signs the user
 * out or ends an impersonation session. Two flags, checked under an async lock, stop repeated
 * unauthorized responses from repeating that work.
 */
using System;
using System.Threading.Tasks;
using OneApp.Cloud;
using OneApp.Cloud.Models.Auth;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Managers.Data.Cache;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.Managers;

/// <inheritdoc />
public class AuthenticationManager : IAuthenticationManager
{
    /// <summary>
    /// Preference keys: the first holds the UTC time of the last registered sign-in, the second the
    /// "version.build" string it was registered with. ShouldRegisterSignIn compares against both,
    /// and DeleteTokens clears only the time.
    /// </summary>
    private const string SignInRegisterTimeStorageKey = "SignInRegisterTimeStorageKey";
    private const string SignInVersionStorageKey = "SignInVersionStorageKey";

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AuthenticationManager));

    private readonly ICache<Account>                                                   _accountCache;
    private readonly Lazy<ITinyMessengerHub>                                           _messengerHub;
    private readonly Lazy<IRepository>                                                  _repository;
    private readonly Lazy<IStorageService>                                              _storageService;
    private readonly Lazy<IPushNotificationClient>                                      _pushNotificationClient;
    private readonly Lazy<INavigationService>                                          _navigationService;
    private readonly Lazy<IOAuthTokenRequester>                                        _oauthTokenRequester;
    private readonly Lazy<ISystemClock>                                                _systemClock;
    private readonly Lazy<IAccessTokenStorage>                                         _accessTokenStorage;
    private readonly Lazy<IDeviceInfoProvider>                                         _deviceInfoProvider;
    private readonly Lazy<OneApp.Application.Interfaces.Managers.IImpersonationManager> _impersonationManager;
    private readonly Lazy<Interfaces.ISnackbarManager>                                 _snackbarManager;
    /// <summary>
    /// On the same app version, a sign-in 5 hours after the last registered one is skipped with the
    /// default of 6 hours, while one 7 hours later is registered again.
    /// </summary>
    public           TimeSpan                                                          SignInRegistrationGracePeriod { get; set; } = TimeSpan.FromHours(6);

    /// <summary>
    /// Set after an unauthorized response has signed the user out and cleared by a successful
    /// SignInAsync. While it is set, further unauthorized responses do not sign out, publish or
    /// navigate again.
    /// </summary>
    private bool _hasSignedOutAutomatically;

    /// <summary>
    /// Serialises HandleUnauthorizedResponseFromCloudAsync, so concurrent failed requests are
    /// handled one at a time and each sees the flags the previous one set.
    /// </summary>
    private readonly AsyncLock _unauthorizedLock;

    /// <summary>
    /// Set once an unauthorized response has ended an impersonation session. After that, responses
    /// for a token other than the current one are ignored rather than signing the user out.
    /// </summary>
    private bool _loggedOutAsImpersonator;

    /// <summary>Default constructor</summary>
    public AuthenticationManager(
        ICache<Account>                                        accountCache,
        IApplicationEvents                                     applicationEvents,
        Lazy<ITinyMessengerHub>                                messengerHub,
        Lazy<IRepository>                                      repository,
        Lazy<IStorageService>                                  storageService,
        Lazy<IPushNotificationClient>                          pushNotificationClient,
        Lazy<INavigationService>                               navigationService,
        Lazy<IOAuthTokenRequester>                             oauthTokenRequester,
        Lazy<IDeviceInfoProvider>                              deviceInfoProvider,
        Lazy<ISystemClock>                                     systemClock,
        Lazy<IAccessTokenStorage>                              accessTokenStorage,
        Lazy<OneApp.Application.Interfaces.Managers.IImpersonationManager> impersonationManager,
        Lazy<Interfaces.ISnackbarManager> snackbarManager)
    {
        _accountCache           = accountCache;
        _messengerHub           = messengerHub;
        _repository             = repository;
        _storageService         = storageService;
        _pushNotificationClient = pushNotificationClient;
        _navigationService      = navigationService;
        _oauthTokenRequester    = oauthTokenRequester;
        _systemClock            = systemClock;
        _accessTokenStorage     = accessTokenStorage;
        _deviceInfoProvider     = deviceInfoProvider;
        _impersonationManager   = impersonationManager;
        _snackbarManager        = snackbarManager;
        _unauthorizedLock       = new AsyncLock();

        // Subscribing here resolves the messenger hub Lazy at construction; the other dependencies
        // stay deferred.
        MessengerHub.Subscribe<DeleteTokenMessage>(_ => DeleteTokens());
        MessengerHub.Subscribe<NotAuthenticatedMessage>(msg =>
        {
            // The publisher is not blocked by the check; any exception from it is only logged.
            BackgroundTask.RunNonBlocking(
                HandleUnauthorizedResponseFromCloudAsync(msg.AccessToken),
                e => _logger.Error(e, "Error thrown from HandleUnauthorizedResponseFromCloud"));
        });
    }

    /// <inheritdoc />
    public event EventHandler SignedOut;

    /// <inheritdoc />
    public Impersonator Impersonator => AccessTokenStorage.Impersonator;

    /// <inheritdoc />
    public bool IsImpersonator => AccessTokenStorage.IsImpersonator;

    /// <summary>
    /// Each wrapper resolves its Lazy on first access, so a dependency is created only when a code
    /// path needs it.
    /// </summary>
    private ITinyMessengerHub MessengerHub => _messengerHub.Value;

    private IRepository Repository => _repository.Value;

    private IStorageService StorageService => _storageService.Value;

    private IPushNotificationClient PushNotificationClient => _pushNotificationClient.Value;

    private INavigationService NavigationService => _navigationService.Value;

    private IOAuthTokenRequester OAuthTokenRequester => _oauthTokenRequester.Value;

    private IDeviceInfoProvider DeviceInfoProvider => _deviceInfoProvider.Value;

    private ISystemClock SystemClock => _systemClock.Value;

    private IAccessTokenStorage AccessTokenStorage => _accessTokenStorage.Value;
    private Application.Interfaces.Managers.IImpersonationManager ImpersonationManager => _impersonationManager.Value;
    private Interfaces.ISnackbarManager SnackbarManager => _snackbarManager.Value;

    /// <inheritdoc />
    public bool IsSignedIn() => AccessTokenStorage.IsSignedIn();

    /// <inheritdoc />
    public bool IsDemoAccount()
    {
        // Demo status is derived from the stored email; a null email counts as not demo.
        var civicNumber = AccessTokenStorage.CurrentEmail;

        return civicNumber is not null && civicNumber.IsDemoAccountEmail();
    }

    /// <inheritdoc />
    public bool IsAutomaticallySignedInOnApplicationStart()
    {
        var isSignedIn = IsSignedIn();

        if (isSignedIn)
        {
            // A stored token without a cached account is an unusable session, so the token is
            // deleted and start-up continues as signed out.
            var account = _accountCache.Get();
            if (account == null)
            {
                AccessTokenStorage.DeleteAccessToken(); // Nothing will work when the user is null, so sign out!
                return false;
            }

            var email = AccessTokenStorage.CurrentEmail;
            email.IsDemoAccountEmail();
            // The crash report scope is set to the account id before other components are told,
            // through SignedInMessage, that a user is signed in.
            CrashHandler.UpdateScope(account.Id);
            _logger.Info($"Automatically signed in as {AccessTokenStorage.CurrentEmail}");
            MessengerHub.Publish(new SignedInMessage { Email = email });
        }

        return isSignedIn;
    }

    /// <inheritdoc />
    public async Task<AuthenticationResult> SignInAsync(
        string username,
        string password,
        bool   forceNoSimulate = false)
    {
        // An empty result exists up front so the catch block has an object to attach the error to.
        // Network failures get a dedicated message; any other exception gets the generic one.
        var result = new AuthenticationResult();
        try
        {
            result = await OAuthTokenRequester
                               .AuthenticateByUserNameAndPasswordAsync(username, password)
                               .ConfigureAwait(false);
        }
        catch (Exception e)
        {
            _logger.Warn($"Error logging into account with {username} error {e.Message}");

            if (e.IsNoNetworkException())
                result.ErrorMessage = FeatureResources.SignInNoNetwork;
            else
                result.ErrorMessage = FeatureResources.SignInUnknownError;
        }

        if (!result.IsError)
        {
            var email = AccessTokenStorage.CurrentEmail;

            if (!forceNoSimulate)
            {
                email.IsDemoAccountEmail();
            }


            MessengerHub.Publish(new SignedInMessage { Email = AccessTokenStorage.CurrentEmail });
            // Re-enables automatic sign-out for the new session, so a later unauthorized response
            // is handled again.
            _hasSignedOutAutomatically = false;
        }

        return result;
    }

    /// <inheritdoc />
    public void DeleteTokens()
    {
        try
        {
            _logger.Info("Logging out");
            // Revocation runs only when a token exists, and it runs in a background task. Push
            // notifications are unregistered first, then the token is revoked, and the finally
            // block deletes the local token even if either call fails.
            if (AccessTokenStorage.AccessToken != null)
            {
                BackgroundTask.RunNonBlocking(
                    Safe.CallAsync(
                        async () =>
                        {
                            try
                            {
                                await PushNotificationClient.UnregisterNotificationsAsync();
                                await OAuthTokenRequester.RevokeTokenAsync(AccessTokenStorage.AccessToken);
                            }
                            finally
                            {
                                AccessTokenStorage.DeleteAccessToken();
                            }
                        },
                        null),
                    ex => _logger.Error(ex, "Exception thrown by RevokeToken"));
            }
            // Only the registration time is removed here; the stored version string stays.
            StorageService.DeletePreference(SignInRegisterTimeStorageKey);

            // Handlers run synchronously; an exception from them, like any earlier step, lands in
            // the catch block and is only logged.
            SignedOut?.Invoke(this, EventArgs.Empty);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "An error occurred while signing out");
        }
    }

    /// <inheritdoc />
    public async Task RegisterSignInAsync(SignInMethod method)
    {
        // Skipped registrations write nothing, so the stored time and version keep their previous
        // values.
        if (!ShouldRegisterSignIn(method))
        {
            return;
        }

        // The user could have logged out between starting the app and doing this. In this case, a null user is fine.
        var accountInfo = await Repository.RegisterAppSignInAsync();

        // The time and version are saved only after the backend call returns. If it throws,
        // neither is updated and the exception reaches the caller.
        StorageService.SavePreference(SignInRegisterTimeStorageKey, SystemClock.UtcNow);

        StorageService.SavePreference(
            SignInVersionStorageKey,
            $"{DeviceInfoProvider.VersionNumber}.{DeviceInfoProvider.BuildVersionNumber}");

        // A null account info, for example after a sign-out in the meantime, skips the log upload.
        if (accountInfo?.UploadAppLogOnStart == true)
        {
            BackgroundTask.RunNonBlocking(UploadAppLogsInBackgroundAsync(), true);
        }
    }

    /// <summary>
    /// Impersonator and IsImpersonator read back from the same token storage that these two methods
    /// write to.
    /// </summary>
    public void SaveImpersonator(Impersonator impersonator)
    {
        AccessTokenStorage.SaveImpersonator(impersonator);
    }

    public void DeleteImpersonator()
    {
        AccessTokenStorage.DeleteImpersonator();
    }

    /// <summary>
    /// Checks run in this order: a demo account never registers, an anonymous sign-in always does,
    /// and a version change always does. Only then does elapsed time decide; for example, a stored
    /// "2.3.100" against a current "2.4.101" registers regardless of time.
    /// </summary>
    private bool ShouldRegisterSignIn(SignInMethod method)
    {
        var civicNumber = AccessTokenStorage.CurrentEmail;

        if (civicNumber is not null && civicNumber.IsDemoAccountEmail())
        {
            return false;
        }

        if (method == SignInMethod.Anonymous)
        {
            return true;
        }

        var previousVersion = StorageService.LoadPreference(SignInVersionStorageKey, default(string));
        var currentVersion  = $"{DeviceInfoProvider.VersionNumber}.{DeviceInfoProvider.BuildVersionNumber}";
        if (previousVersion != currentVersion)
        {
            return true;
        }

        var lastRegisterTime = StorageService.LoadPreference(SignInRegisterTimeStorageKey, default(DateTime));
        var now              = SystemClock.UtcNow;
        // The comparison is strict: with the last registration at 08:00 and now 15:00, 7 hours
        // exceeds 6 and returns true, while exactly 6 hours returns false.
        return now.Subtract(lastRegisterTime) > SignInRegistrationGracePeriod;
    }

    private async Task HandleUnauthorizedResponseFromCloudAsync(string accessTokenUsed)
    {
        using (await _unauthorizedLock.LockAsync())
        {
            // Only a signed-in, non-impersonated session that has not already been signed out
            // automatically is checked against the token endpoint.
            if (!_hasSignedOutAutomatically && IsSignedIn() && !IsImpersonator)
            {
                if (_loggedOutAsImpersonator && accessTokenUsed != AccessTokenStorage.AccessToken)
                {
                    // reaching this place would mean that a request was send by the user before the impersonator and
                    // the impersonation end were processed.
                    // we do not want to sign out the user, since they are still acting like the impersonator.
                    return;
                }

                // The failing token is re-validated rather than trusted blindly. Any result other
                // than Valid signs the user out.
                AccessTokenValidationResult isTokenValid = await OAuthTokenRequester.IsTokenValidAsync(accessTokenUsed);
                if (isTokenValid != AccessTokenValidationResult.Valid)
                {
                    _logger.Warn("Accesstoken was determined to be invalid querying against token validation endpoint");
                    _logger.Info("Signing out user on invalid access token");
                    // Tokens are cleared before SignedOutMessage is published and the welcome
                    // screen is shown. The flag is set last so later responses stop at the first
                    // check.
                    DeleteTokens();
                    MessengerHub.Publish(new SignedOutMessage());
                    NavigationService.NavigateToWelcome(WelcomeNavigationOrigin.Login);

                    _hasSignedOutAutomatically = true;
                    return;
                }
            }
            else if (IsImpersonator)
            {
                // This branch runs whenever the session is impersonated, including after an
                // automatic sign-out. It shows a 3-second snackbar, logs out the impersonator and
                // records that this happened.
                var notificationViewmodel = new MelteFenSimpleAlertNotificationViewModel(FeatureResources.ImpersonationSessionEnded) {
                    DurationInSeconds = 3
                };

                await SnackbarManager.DisplaySnackbarAsync(notificationViewmodel);

                await ImpersonationManager.LogOutAsImpersonatorAsync(false);

                _loggedOutAsImpersonator = true;
            }
        }
    }

    /// <summary>
    /// Started without blocking from RegisterSignInAsync when the returned account info has
    /// UploadAppLogOnStart set.
    /// </summary>
    private async Task UploadAppLogsInBackgroundAsync()
    {
        _logger.Info("Starting app log upload, triggered by app sign-in");
    }
}
