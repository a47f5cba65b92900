/*
 * Turns an action name and string parameters from a push notification into in-app navigation.
 * Until Initialize supplies a start flow manager that reports it is ready to navigate,
 * HandleAction parks only the most recent action and its parameters. The manager's ready-changed
 * event later runs that parked action in the background. Each run shows a loading state and
 * requires a signed-in user. It tries account-level actions first, and otherwise treats the first
 * parameter as a product's jabber id for product-specific actions. Services are resolved from
 * ServiceHelper on first use and shared by all calls, and failures end in log entries or info
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using OneApp.Syrotec.Managers.Session;
using OneApp.Application.Services;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product.ConnectedAudio.Bnr.Region;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Ecom;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.ConnectedAudio.Bnr.Region;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Sources.Personalization.Managers.FeedManager;
using OneApp.Strings;
using OneApp.Utilities.Messaging.Analytics;
using OneApp.Utilities.Threading;

namespace OneApp.Managers.Notification
{
    public static class PushNotificationParser
    {
        /// <summary>
        /// Each Lazy defers its ServiceHelper lookup until the matching property below is first
        /// read, so the class can load before those services exist. The same resolved instance is
        /// reused afterwards.
        /// </summary>
        private static readonly Lazy<INavigationService> _navigationServiceLazy
            = new Lazy<INavigationService>(ServiceHelper.GetService<INavigationService>);
        private static readonly Lazy<ITinyMessengerHub> _tinyMessengerHubLazy
            = new Lazy<ITinyMessengerHub>(ServiceHelper.GetService<ITinyMessengerHub>);
        private static readonly Lazy<INotificationManager> _notificationManagerLazy
            = new Lazy<INotificationManager>(ServiceHelper.GetService<INotificationManager>);
        private static readonly Lazy<IAppLoader> _appLoaderLazy
            = new Lazy<IAppLoader>(ServiceHelper.GetService<IAppLoader>);
        private static readonly Lazy<ISessionManager> _sessionManagerLazy =
            new Lazy<ISessionManager>(ServiceHelper.GetService<ISessionManager>);
        private static readonly Lazy<IProductList> _productListLazy =
            new Lazy<IProductList>(ServiceHelper.GetService<IProductList>);
        private static readonly Lazy<IAuthenticationManager> _authenticationManagerLazy =
            new Lazy<IAuthenticationManager>(ServiceHelper.GetService<IAuthenticationManager>);

        /// <summary>
        /// Null until Initialize runs. HandleAction treats null the same as not ready, so actions
        /// arriving before initialization are parked.
        /// </summary>
        private static IStartFlowManager _startFlowManager;
        /// <summary>
        /// A single pending slot: a second action arriving before navigation is ready overwrites
        /// the first. A blank or whitespace value means nothing is pending.
        /// </summary>
        private static string _pendingActionToPerform;
        private static IList<string> _pendingParameters;
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PushNotificationParser));

        private static INavigationService _navigationService => _navigationServiceLazy.Value;
        private static ITinyMessengerHub _tinyMessengerHub => _tinyMessengerHubLazy.Value;
        private static INotificationManager _notificationManager => _notificationManagerLazy.Value;
        private static IAppLoader _appLoader => _appLoaderLazy.Value;
        private static ISessionManager _sessionManager => _sessionManagerLazy.Value;
        private static IProductList _productList => _productListLazy.Value;
        private static IAuthenticationManager _authenticationManager => _authenticationManagerLazy.Value;

        /// <summary>
        /// Only the first call takes effect, which keeps the ready-changed handler from being
        /// subscribed twice. Later calls, even with another manager, are ignored.
        /// </summary>
        public static void Initialize(IStartFlowManager startFlowManager)
        {
            // Guarding from multiple initialization
            if (_startFlowManager != null)
            {
                return;
            }

            _startFlowManager = startFlowManager;
            _startFlowManager.IsReadyToNavigateChanged += OnIsReadyToNavigateChanged;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it or observe completion.
        /// ExecutePushActionAsync catches its own exceptions, so none escape from here.
        /// </summary>
        public static async void HandleAction(string action, IList<string> parameters)
        {
            if (_startFlowManager?.IsReadyToNavigate ?? false)
            {
                await ExecutePushActionAsync(action, parameters);
            }
            else
            {
                _pendingActionToPerform = action;
                _pendingParameters = parameters;
            }
        }

        /// <summary>
        /// Runs whenever the start flow manager raises its event, without rechecking
        /// IsReadyToNavigate, and acts only when an action is parked.
        /// </summary>
        private static void OnIsReadyToNavigateChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(_pendingActionToPerform))
            {
                // Run this in the background, to reduce the impact of a pending action navigation (e.g. from push), on the time takes to build the rest of the app
                BackgroundTask.RunNonBlocking(ExecutePushActionAsync(_pendingActionToPerform, _pendingParameters),
                    ex => _logger.Error(ex, "Failed to execute push action"));
                _pendingActionToPerform = string.Empty;
                _pendingParameters = new List<string>();
            }
        }

        /// <summary>
        /// The loading indicator starts first and stops in finally. That clears it on every path,
        /// including the early return for a signed-out user or null action, and any thrown
        /// exception.
        /// </summary>
        private static async Task ExecutePushActionAsync(string action, IList<string> parameters)
        {
            try
            {
                _appLoader.SetLoadingState(PageLoadingState.Load(), "");

                if (!CheckIfUserIsSignedIn() || action == null)
                {
                    _logger.Info("action is nil and userIsNotSignedIn");
                    return;
                }

                // Account-level actions are matched first; only names they don't recognize reach
                // the product path.
                if (await HandleNonProductActionsAsync(action, parameters))
                {
                    return;
                }

                await HandleProductActionsAsync(action, parameters);
            }
            catch (Exception ex)
            {
                _logger.Error($"Error navigating from Push Notification {ex}");
            }
            finally
            {
                _appLoader.SetLoadingState(PageLoadingState.Stop(), "");
            }
        }

        /// <summary>
        /// Returns true for every recognized name, even when the chosen navigation then does
        /// nothing, so those names never fall through to product handling.
        /// </summary>
        private static async Task<bool> HandleNonProductActionsAsync(string action, IList<string> parameters)
        {
            switch (action)
            {
                case "RemoteDiagnosticsConsent":
                    _navigationService.NavigateToRemoteSupport();
                    break;
                case "ProductCampaignPurchase":
                    NavigateToCampaignCompletePurchase(parameters);
                    break;
                case "ImageUpload":
                    _navigationService.NavigateToUploadFileView();
                    break;
                case "PersonalizedFeed":
                    // The first parameter is the feed item id; it is null when parameters is null
                    // or empty.
                    await NavigateToPersonalizedFeedItemAsync(parameters?.FirstOrDefault());
                    break;
                case "MaintenanceMessage":
                    _navigationService.NavigateToMaintenanceMessageView();
                    break;
                case "RequestAppLogsUpload":
                    _navigationService.NavigateToTroubleshootSendLogs(null);
                    break;
                default:
                    return false;
            }

            return true;
        }

        private static async Task HandleProductActionsAsync(string action, IList<string> parameters)
        {
            // Only an empty list returns silently here. A null list passes this check, because the
            // lifted comparison of null with 0 is false, and continues with a null product id.
            if (parameters?.Count == 0)
            {
                return;
            }

            // The first parameter both resolves the product by jabber id and is the id handed to
            // the navigation calls below.
            var productId = parameters?.FirstOrDefault();
            var product = FindProductByJabberId(productId);
            _logger.Info($"Found product: name={product?.ProductInfo?.FriendlyName}, serviceName={product?.ProductInfo?.ServiceName}");

            if (product == null)
            {
                _logger.Info("Notification payload product could not be found");

                // An unresolved product stops here with an info notification, whatever the action
                // name.
                _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.PushNotificationErrorCouldNotFindProduct, NotificationType.Info));

                return;
            }

            switch (action)
            {
                case "InstallSoftwareUpdate":
                    _logger.Info($"Notification payload navigates to Install Software Update for {product.ProductInfo}");
                    _navigationService.NavigateToBackgroundSoftwareUpdateView(productId, false);
                    break;

                case "SoftwareUpdate":
                    _logger.Info($"Notification payload navigates to Software Update for {product.ProductInfo}");
                    _navigationService.NavigateToCheckSoftwareUpdate(productId);
                    // Of the product actions, only the software update check publishes an
                    // analytics message.
                    _tinyMessengerHub.Publish(new PushNotificationAnalyticsMessageBase(product.ProductInfo, action));
                    break;

                case "ProductSettings":
                    _logger.Info($"Notification payload navigates to Product Settings for {product.ProductInfo}");
                    _navigationService.NavigateToProductInfo(productId, true);
                    break;

                // Both names lead to the product's web settings page.
                case "ProductPage":
                case "ProductConfiguration":
                    await TryGoToProductWebPageAsync(product);
                    break;

                default:
                    // A known product with an unrecognized action shows and logs the general push
                    // error text.
                    var messageUnknown = FeatureResources.PushNotificationErrorGeneral;

                    _notificationManager.ShowNotification(new NotificationMessage(messageUnknown, NotificationType.Info));

                    _logger.Info(messageUnknown);
                    break;
            }
        }

        /// <summary>
        /// Fetches the product's region settings and opens its web page with them plus the web
        /// settings endpoint suffix from its capabilities. Missing settings show a
        /// could-not-find-configuration notification naming the product. A failed fetch is only
        /// logged, with no notification.
        /// </summary>
        private static async Task TryGoToProductWebPageAsync(IProduct product)
        {
            if (product != null)
            {
                try
                {
                    var settings = await product.RegionManager.GetSettingsAsync();

                    if (settings != null)
                    {
                        _logger.Info($"Notification payload navigates to Product Configuration for {product.ProductInfo.FriendlyName} & regionCode: {settings.Country}");
                        _navigationService.NavigateToProductWeb(product.ProductInfo, settings, product.ProductType.Capabilities.BnrCapabilities.WebSettingsEndpointSuffix);
                    }
                    else
                    {
                        var messageCouldNotFindProductConfigurationPage =
                            FeatureResources.PushNotificationErrorCouldNotFindConfigurationPage.SafeFormat(product.FriendlyName);

                        _notificationManager.ShowNotification(new NotificationMessage(messageCouldNotFindProductConfigurationPage, NotificationType.Info));
                        _logger.Info($"There was a problem finding your product's configuration page");
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error($"Getting region settings failed {ex}");
                }
            }
            else
            {
                _logger.Info("No BNRProductApi == not navigating to product page.");
            }
        }

        /// <summary>
        /// The first parameter must be JSON that deserializes into a PersonalizedFeed. A JSON null
        /// yields null and only logs, while malformed JSON makes JsonSerializer throw, and that
        /// exception reaches the catch in ExecutePushActionAsync.
        /// </summary>
        private static void NavigateToCampaignCompletePurchase(IList<string> parameters)
        {
            if (parameters?.Count > 0)
            {
                var customerObj = parameters.FirstOrDefault();

                if (customerObj != null)
                {
                    var customerCompletePurchaseObj = JsonSerializer.Deserialize<PersonalizedFeed>(customerObj);

                    if (customerCompletePurchaseObj != null)
                    {
                        _navigationService.NavigateToCampaignCompletePurchaseView(customerCompletePurchaseObj, true, true);
                        _logger.Info($"Product campaign navigating to view with payload : {customerObj}");
                        return;
                    }
                }

                _logger.Info($"Product campaign will not navigate to view with payload : {customerObj}");
                return;
            }

            _logger.Info($"Product campaign will not navigate to view : no parameters in payload");
        }

        /// <summary>
        /// Looks up the feed item in the personalized feed session. A found item is marked read
        /// through the notification manager and locally via IsRead before the purchase view opens.
        /// A missing item shows the general error.
        /// </summary>
        private static async Task NavigateToPersonalizedFeedItemAsync(string feedItemId)
        {
            var specificItemInFeed = await _sessionManager.PersonalizedFeedSession.GetSpecificFeedItemAsync(feedItemId);

            if (specificItemInFeed != null)
            {
                // Only cart remainder and cart suggestion items are flagged cart related, and the
                // flag becomes the second navigation argument; campaign payloads always pass true
                // there.
                var feedItemIsCartRelated = specificItemInFeed.Type == FeedType.CartRemainder
                                            || specificItemInFeed.Type == FeedType.CartSuggestion;

                await _notificationManager.ReadFeedAsync(specificItemInFeed.FeedItemId);
                specificItemInFeed.IsRead = true;
                _navigationService.NavigateToCampaignCompletePurchaseView(specificItemInFeed, feedItemIsCartRelated, true);
            }
            else
            {
                var messageUnknown = FeatureResources.PushNotificationErrorGeneral;

                _notificationManager.ShowNotification(new NotificationMessage(messageUnknown, NotificationType.Info));

                _logger.Info(messageUnknown);
            }
        }

        #region Utility

        private static bool CheckIfUserIsSignedIn()
        {
            return _authenticationManager.IsSignedIn();
        }

        /// <summary>
        /// Resolution is left entirely to the product list, and the caller handles a null result.
        /// </summary>
        private static IProduct FindProductByJabberId(string jabberId)
        {
            return _productList.ResolveByJabberId(jabberId);
        }

        #endregion Utility
    }
}
