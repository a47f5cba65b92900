/*
 * Drives WeChat authorization on Android in two flows: a fresh sign-in through LogInAsync, and
 * linking WeChat to the signed-in user through GetAccessTokenAsync. Each flow subscribes a handler
 * on the messenger hub, creates a TaskCompletionSource, sends a SendAuth request through the
 * WeChat API and then awaits that source. The matching handler runs when a WeChatSignedInMessage
 * or WeChatAssociateMessage is published. It trades the returned code for an access token through
 * the repository and completes the source, so the awaited task finishes only after a message
 * arrives. OpenCompetitionURL separately opens a link built from FeatureFlag metadata, through the
 * WeChat app when IsAppInstalled finds it and through a fallback URL otherwise.
 */
using System;
using OneApp.Utilities.Messaging;
using OneApp.Core.Interfaces;
using OneApp.Utilities.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Interfaces.Managers.Social;
using OneApp.Strings;
using Android.Content;
using OneApp.Core.Interfaces.Services;
using OneApp.Logging;
using Com.Tencent.MM.Opensdk.Modelbase;
using Com.Tencent.MM.Opensdk.Modelmsg;
using Com.Tencent.MM.Opensdk.Modelpay;
using Com.Tencent.MM.Opensdk.Openapi;
using IWXAPI = Com.Tencent.MM.Opensdk.Openapi.IWXAPI;
using WXAPIFactory = Com.Tencent.MM.Opensdk.Openapi.WXAPIFactory;
using OneApp.Cloud;
using OneApp.Core.Models.Messaging;
using System.Text.Json;
using System.Windows.Input;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Net;
using OneApp.Core.Models.FeatureFlags;

namespace OneApp.Managers.Social
{
    public class WeChatAuthenticationManager : IWeChatAuthenticationManager
    {

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(WeChatAuthenticationManager));

        private readonly IAppConfiguration _appConfiguration;
        private readonly ITinyMessengerHub _messenger;
        private readonly IRepository _repository;
        private readonly IAccountManager _accountManager;
        private readonly INotificationManager _notificationManager;

        /// <summary>
        /// Replaced on every LogInAsync call and completed by WeChatSignedIn, or by
        /// WeChatAssociateAsync on its error paths. TrySetResult means any result after the first
        /// is ignored.
        /// </summary>
        private TaskCompletionSource<ExternalProviderSignInResult> _loginTaskCompletionSource;
        /// <summary>
        /// Replaced on every GetAccessTokenAsync call and completed only by WeChatAssociateAsync.
        /// </summary>
        private TaskCompletionSource<ExternalProviderSignInResult> _associateTaskCompletionSource;
        /// <summary>
        /// The tokens are kept so that a repeated call can unsubscribe the earlier handler before
        /// subscribing again, leaving one live handler per message type.
        /// </summary>
        private TinyMessageSubscriptionToken _signInSubcriptionToken;
        private TinyMessageSubscriptionToken _associateSubcriptionToken;


        /// <summary>
        /// appConfiguration, messenger and repository are checked for null here. accountManager and
        /// notificationManager are stored as given and used later, by GetAccessTokenAsync and
        /// WeChatAssociateAsync.
        /// </summary>
        public WeChatAuthenticationManager (IAppConfiguration appConfiguration, ITinyMessengerHub messenger, IRepository repository, IAccountManager accountManager, INotificationManager notificationManager)
        {
            _appConfiguration = appConfiguration.ThrowIfParameterIsNull(nameof(appConfiguration));
            _messenger = messenger.ThrowIfParameterIsNull(nameof(messenger));
            _repository = repository.ThrowIfParameterIsNull(nameof(repository));
            _accountManager = accountManager;
            _notificationManager = notificationManager;
        }

        /// <summary>
        /// CustomCommand gates the associate flow: GetAccessTokenAsync sends no request while it is
        /// null, and WeChatAssociateAsync executes it with the successful result.
        /// </summary>
        private ICommand _customCommand;
        public ICommand CustomCommand { get => _customCommand; set => _customCommand = value; }

        public async Task<ExternalProviderSignInResult> GetAccessTokenAsync()
        {
            // The associate callback hands success to CustomCommand and also completes
            // _associateTaskCompletionSource, which the awaited task below waits on.
            if (_associateSubcriptionToken is not null)
            {
                _messenger.Unsubscribe(_associateSubcriptionToken);
            }
            // The earlier subscription was removed above, so only one WeChatAssociateAsync handler
            // is subscribed after this line.
            _associateSubcriptionToken = _messenger.Subscribe<WeChatAssociateMessage>(WeChatAssociateAsync);

            // The source is created before the request is sent, so the handler has a source to
            // complete however soon the message arrives.
            _associateTaskCompletionSource = new TaskCompletionSource<ExternalProviderSignInResult>();

            if (CustomCommand is not null)
            {
                // Unlike LogInAsync, this flow does not check whether the WeChat app is installed,
                // and it sends the request only if RegisterApp returns true.
                IWXAPI weChatApi = WXAPIFactory.CreateWXAPI(Android.App.Application.Context, _appConfiguration.WeChatApplicationId, false);
                if (weChatApi.RegisterApp(_appConfiguration.WeChatApplicationId))
                {

                    // State is set to the signed-in user's Id, where LogInAsync uses a new random
                    // Guid.
                    var currentUser = await _accountManager.GetUserAsync();

                    var req = new SendAuth.Req
                    {
                        Scope = "snsapi_userinfo",
                        State = currentUser.Id
                    };
                    weChatApi.SendReq(req);
                    // Waits until WeChatAssociateAsync completes the source; no timeout is applied
                    // here.
                    return await _associateTaskCompletionSource.Task;
                }
            }

            // Reached when CustomCommand is null or RegisterApp returns false, without any request
            // being sent.
            return new ExternalProviderSignInResult(SignInResultError.CreateError(FeatureResources.WelcomeViewSignInProviderErrorMessage));
        }
        public FeatureFlag FeatureFlag { get; set; }



        /// <summary>
        /// The result comes from WeChatSignedIn through _loginTaskCompletionSource. Any exception
        /// thrown while subscribing, registering, sending or awaiting is logged and turned into the
        /// unknown-error result.
        /// </summary>
        public async Task<ExternalProviderSignInResult> LogInAsync()
        {
            try
            {
                // Subscribes the application to the WeChatSignedInMessage so that it knows when the login was successful or not
                if (_signInSubcriptionToken is not null)
                {
                    _messenger.Unsubscribe(_signInSubcriptionToken);
                }
                _signInSubcriptionToken = _messenger.Subscribe<WeChatSignedInMessage>(WeChatSignedIn);

                _loginTaskCompletionSource = new TaskCompletionSource<ExternalProviderSignInResult>();

                IWXAPI WeChatAPi = WXAPIFactory.CreateWXAPI(Android.App.Application.Context, _appConfiguration.WeChatApplicationId, false);

                // We register the application with WeChat using the application ID passed down in the appconfiguration file
                var registrationResult = WeChatAPi.RegisterApp(_appConfiguration.WeChatApplicationId);

                // The registration result is only logged here, and the flow continues even when it
                // is false.
                _logger.Info($"WeChat RegisterApp result: {registrationResult}");
                // Returns the app-not-installed error before any request is sent, so
                // WeChatSignedIn is never triggered on this path.
                if (!WeChatAPi.IsWXAppInstalled)
                {
                    _logger.Error($"WeChat sign in failed. The app is not installed on the device");

                    return new ExternalProviderSignInResult(SignInResultError.CreateError(FeatureResources.WelcomeViewSignInAppNotInstalledErrorMessage));

                }

                // Sends a request for the user to get their information
                var req = new SendAuth.Req
                {
                    Scope = "snsapi_userinfo",
                    State = Guid.NewGuid().ToString()
                };

                // Sends the request message. This is what will direct the user to the WeChat app on their device so that
                // they can authenticate
                WeChatAPi.SendReq(req);

                // Returns the sign-in result that is obtained from the WeChatSignedInMessage subscription
                return await _loginTaskCompletionSource.Task;
            }
            catch (Exception ex)
            {
                _logger.Error($"Unable to sign in with WeChat {ex}");

                return new ExternalProviderSignInResult(SignInResultError.CreateError(FeatureResources.WelcomeviewUnknownSignInErrorMessage));
            }
        }

        /// <summary>
        /// Does nothing when the package manager or FeatureFlag is null. Both URLs come from
        /// metadata under the key constants that WeChatCampaignManager exposes.
        /// </summary>
        public void OpenCompetitionURL()
        {
            if (Android.App.Application.Context.PackageManager is null)
            {
                return;
            }
            if (FeatureFlag is not null)
            {
                var appUrl = string.Empty;
                var campaignUrl = string.Empty;
                FeatureFlag.Metadata.TryGetValue(WeChatCampaignManager._appURL, out appUrl);
                FeatureFlag.Metadata.TryGetValue(WeChatCampaignManager._campaignURL, out campaignUrl);

                Android.Net.Uri businessUri = Android.Net.Uri.Parse("weixin://dl/business/?t=" + appUrl);
                Android.Net.Uri fallbackUri = Android.Net.Uri.Parse(campaignUrl);

                Android.Content.Intent launchIntent = new Android.Content.Intent(Android.Content.Intent.ActionView);

                // The WeChat package name is checked: if it is installed, businessUri is opened;
                // otherwise fallbackUri goes to whatever handler takes it, as the log below
                // records for a browser.
                var isAppInstalled = IsAppInstalled("com.tencent.mm");
                if (isAppInstalled)
                {
                    launchIntent.SetData(businessUri);
                    _logger.Info("WeChat app is installed - link opened through app");
                }
                else
                {
                    launchIntent.SetData(fallbackUri);
                    _logger.Info("WeChat app is not installed - link opened through browser");
                }
                // NewTask is required because the activity is started from the application context
                // rather than from an Activity.
                launchIntent.AddFlags(ActivityFlags.NewTask);
                Android.App.Application.Context.StartActivity(launchIntent);
            }
        }

        /// <summary>
        /// Handler for WeChatSignedInMessage. It is async void, so the messenger does not await it,
        /// and its outcome reaches LogInAsync only through _loginTaskCompletionSource. The ?. on
        /// each completion skips it when no LogInAsync has created a source yet.
        /// </summary>
        private async void WeChatSignedIn(WeChatSignedInMessage signedInMessage)
        {
            if (signedInMessage.WeChatResponse is null)
            {
                _logger.Error("WeChat sign in failed. Response was null");

                _loginTaskCompletionSource?.TrySetResult(new ExternalProviderSignInResult(SignInResultError.CreateError(FeatureResources.WelcomeViewSignInProviderErrorMessage)));
                return;
            }

            // There are three outcomes: user cancel maps to the cancel message, success exchanges
            // the code for a token, and every other code maps to the unknown-error message.
            switch (signedInMessage.WeChatResponse.TheErrCode)
            {
                case BaseResp.ErrCode.ErrUserCancel:
                    _logger.Error("WeChat sign in failed. Canceled by user");

                    _loginTaskCompletionSource?.TrySetResult(new ExternalProviderSignInResult(SignInResultError.CreateError(FeatureResources.WelcomeViewSignInUserCancelErrorMessage)));
                    break;

                case BaseResp.ErrCode.ErrOk:
                    // The response to a SendAuth.Req carries the authorization code used in the
                    // exchange below.
                    SendAuth.Resp authResponse = (SendAuth.Resp)signedInMessage.WeChatResponse;

                    // Builds the OAuth2 authorization-code exchange URL from the configured base
                    // URL, application id and secret, plus the code returned by WeChat.
                    var requestUrl = $"{_appConfiguration.WeChatAuthUrl}/oauth2/access_token?appid={_appConfiguration.WeChatApplicationId}&secret={_appConfiguration.WeChatApplicationSecret}&code={authResponse.Code}&grant_type=authorization_code";

                    var response = await _repository.AuthenticateWithWeChatAsync(requestUrl);

                    // Checks if the authentication response object from the AuthenticationWithWeChatAsync method is null
                    if (response is not null)
                    {
                        // Checks to see if the WeChat authentication failed
                        if (response.ErrorCode > 0)
                        {
                            _logger.Error("WeChat sign in failed. " + response.ErrorMessage);

                            _loginTaskCompletionSource?.TrySetResult(new ExternalProviderSignInResult(SignInResultError.CreateError(FeatureResources.WelcomeViewSignInProviderErrorMessage)));
                        }
                        else
                        {
                            // On success the result holds the access token, an empty second value
                            // and a JSON string with OpenID and UnionID, for example
                            // {"OpenID":"o1","UnionID":"u1"}.
                            _loginTaskCompletionSource?.TrySetResult(new ExternalProviderSignInResult(response.AccessToken, string.Empty, JsonSerializer.Serialize(new { OpenID = response.OpenId, UnionID = response.UnionId })));
                        }
                    }
                    else
                    {
                        _logger.Error("WeChat sign in failed. Auth response was null");

                        _loginTaskCompletionSource?.TrySetResult(new ExternalProviderSignInResult(SignInResultError.CreateError(FeatureResources.WelcomeViewSignInProviderErrorMessage)));
                    }
                    break;
                default:
                    // Any other error code logs WeChat's ErrStr and maps to the unknown-error
                    // result.
                    _logger.Error($"WeChat sign in failed. {signedInMessage.WeChatResponse?.ErrStr}");

                    _loginTaskCompletionSource?.TrySetResult(new ExternalProviderSignInResult(SignInResultError.CreateError(FeatureResources.WelcomeviewUnknownSignInErrorMessage)));
                    break;
            }
        }

        // Method used when associating a WeChat user to an already existing logged-in OneApp user
        private async void WeChatAssociateAsync(WeChatAssociateMessage associateMessage)
        {
            // A null response completes only the associate source and shows no notification.
            if (associateMessage.WeChatResponse is null)
            {
                _associateTaskCompletionSource?.TrySetResult(new ExternalProviderSignInResult(SignInResultError.CreateError(FeatureResources.WelcomeViewSignInProviderErrorMessage)));
                return;
            }

            SendAuth.Resp authResponse = (SendAuth.Resp)associateMessage.WeChatResponse;

            // A null code counts as failure: the code shows an error notification and completes
            // both sources with the provider error.
            if (authResponse.Code is not null)
            {
                var requestUrl = $"{_appConfiguration.WeChatAuthUrl}/oauth2/access_token?appid={_appConfiguration.WeChatApplicationId}&secret={_appConfiguration.WeChatApplicationSecret}&code={authResponse.Code}&grant_type=authorization_code";

                var response = await _repository.AuthenticateWithWeChatAsync(requestUrl);

                // Checks if the authentication response object from the AuthenticationWithWeChatAsync method is null
                if (response is null)
                {
                    // On this path only the associate source is completed, whereas the error-code
                    // path below completes both.
                    _associateTaskCompletionSource?.TrySetResult(new ExternalProviderSignInResult(SignInResultError.CreateError(FeatureResources.WelcomeViewSignInProviderErrorMessage)));
                    return;
                }
                // Checks to see if the WeChat authentication failed
                if (response.ErrorCode > 0)
                {
                    _logger.Error("WeChat associate in failed. " + response.ErrorMessage);

                    // Completes both the login source and the associate source with the error.
                    _loginTaskCompletionSource?.TrySetResult(new ExternalProviderSignInResult(SignInResultError.CreateError(FeatureResources.WelcomeViewSignInProviderErrorMessage)));
                    _associateTaskCompletionSource?.TrySetResult(new ExternalProviderSignInResult(SignInResultError.CreateError(FeatureResources.WelcomeViewSignInProviderErrorMessage)));
                }
                else
                {
                    // On success, CustomCommand is invoked through TryExecute before the associate
                    // source completes with the same result object.
                    var associateResult = new ExternalProviderSignInResult(response.AccessToken, String.Empty, JsonSerializer.Serialize(new { OpenID = response.OpenId, UnionID = response.UnionId }));
                    CustomCommand?.TryExecute(associateResult);
                    _associateTaskCompletionSource?.TrySetResult(associateResult);
                }
            }
            else
            {
                _logger.Error("WeChat Associate failed. Auth response was null");

                _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.WeChatAssociateDefaultErrorNotification, NotificationType.Error));

                _loginTaskCompletionSource?.TrySetResult(new ExternalProviderSignInResult(SignInResultError.CreateError(FeatureResources.WelcomeViewSignInProviderErrorMessage)));
                _associateTaskCompletionSource?.TrySetResult(new ExternalProviderSignInResult(SignInResultError.CreateError(FeatureResources.WelcomeViewSignInProviderErrorMessage)));

            }

        }
        /// <summary>
        /// Returns true only when GetPackageInfo finds the package. NameNotFoundException means the
        /// package is not installed, and a missing package manager also gives false.
        /// </summary>
        public bool IsAppInstalled(string packageName)
        {

            Android.Content.PM.PackageManager packageManager = Android.App.Application.Context?.PackageManager;

            if (packageManager is null)
            {
                return false;
            }

            try
            {
                // API level 33 and later take the PackageInfoFlags object overload, and earlier
                // levels use the older flag-enum overload.
                if ((int)Build.VERSION.SdkInt >= 33)
                {
                    packageManager.GetPackageInfo(packageName, Android.Content.PM.PackageManager.PackageInfoFlags.Of(0));
                }
                else
                {
                    packageManager.GetPackageInfo(packageName, Android.Content.PM.PackageInfoFlags.Activities);
                }
                return true;
            }
            catch (Android.Content.PM.PackageManager.NameNotFoundException)
            {
                return false;
            }
        }
    }

}
