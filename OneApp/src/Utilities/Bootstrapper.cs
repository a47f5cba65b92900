/*
 * Runs the app's start-up work in two phases that are guarded against repeats.
 * BootstrapEssentialsAsync awaits asset initialization and then background product discovery.
 * BootstrapRest synchronously schedules many fire-and-forget jobs, staggered by delays from one
 * second to one minute, so network-heavy work happens after startup: sign-in registration, cache
 * loading, terms and update checks, and asset downloads. Each phase keeps its own done flag under
 * its own lock, and a signed-out message clears both flags so the next sign-in runs them again. A
 * product-list update can cancel the pending one-minute asset fetch and fetch assets at once
 * instead.
 */
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers;
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Core;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Common;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.Shortcuts;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.Media;
using OneApp.Interfaces;
using OneApp.Managers;
using OneApp.Mozart.Utilities;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Extensions;

namespace OneApp.Utilities
{
    public class Bootstrapper : IBootstrapper
    {
        /// <summary>
        /// Delays in milliseconds used by BootstrapRest. TermsCheckDelay (5 s) gates feature-flag
        /// loading, ShortDelay (5 s) gates the terms check and the feed and Tidal preloads, and
        /// MidDelay (10 s) gates sign-in registration, cloud caches, update checks and the WeChat
        /// check.
        /// </summary>
        private const int DelayedInitializationTimeInMs = 20_000;
        private const int DelayedAssetInitializationTimeInMs = 60_000;
        private const int TermsCheckDelay = 5_000;
        private const int ShortDelay = 5_000;
        private const int MidDelay = 10_000;

        private readonly IAppManagers _appManagers;
        private readonly IAppServices _appServices;
        private readonly Lazy<ICredentialsManager> _credentialsManager;
        private readonly Lazy<IShortcutManager> _shortcutManager;
        private readonly Lazy<ISessionStorage> _sessionStorage;
        private readonly Lazy<IPushNotificationClient> _pushNotificationClient;
        private readonly Lazy<IAssetManager> _assetManager;
        private readonly Lazy<IConnectOnLaunchManager> _connectOnLaunchManager;
        private readonly Lazy<IReviewPromptManager> _reviewPromptManager;
        private readonly Lazy<ApplicationVersionChecker> _applicationVersionChecker;
        private readonly Lazy<IProductDiscoveryManager> _discoveryManager;
        private readonly Lazy<INetworkService> _networkService;
        private readonly Lazy<ITinyMessengerHub> _messengerHub;
        private readonly Lazy<IFeatureFlagManager> _featureFlagManager;
        private readonly Lazy<IWechatCampaignManager> _weChatCampaignManager;
        private readonly Lazy<IRadioServiceManager> _radioServiceManager;
        private readonly Lazy<INewMusicManager> _newMusicManager;
        private readonly Lazy<ISpeakerLinkGroupManager> _speakerLinkGroupManager;
        private readonly Lazy<IAuthenticationManager> _authenticationManager;
        private readonly Lazy<IWallMountModeService> _wallMountService;
        private readonly Lazy<IDialogManager> _dialogManager;

        /// <summary>
        /// Built once in the constructor from the navigation service and product manager;
        /// BootstrapRest registers its StartSetup and, when supported, AllStandby shortcuts.
        /// </summary>
        private readonly ShortcutsProvider _shortcutsProvider;

        /// <summary>
        /// An async lock is needed here because BootstrapEssentialsAsync awaits work while holding
        /// it; a plain Lock cannot be held across an await.
        /// </summary>
        private readonly Threading.AsyncLock _asyncEssentialsLock = new();

        /// <summary>
        /// Created in BootstrapRest and shared by the 10-second sign-in delay and the 60-second
        /// asset delay. AccountManager_OnProductListUpdated cancels it, and its null check covers
        /// an update that arrives before BootstrapRest has run.
        /// </summary>
        private CancellationTokenSource _delayedAssetInitializationCancellationTokenSource;
        private bool _hasBootstrappedEssentials;

        /// <summary>
        /// A plain Lock is enough for BootstrapRest because it only schedules work and never awaits
        /// inside the scope.
        /// </summary>
        private readonly Lock _restLock = new();

        private bool _hasBootstrappedRest;

        public Bootstrapper(IAppManagers appManagers,
            IAppServices appServices,
            INavigationService navigationService,
            Lazy<ICredentialsManager> credentialsManager,
            Lazy<IShortcutManager> shortcutManager,
            Lazy<ISessionStorage> sessionStorage,
            Lazy<IPushNotificationClient> pushNotificationClient,
            Lazy<IAssetManager> assetManager,
            Lazy<ITinyMessengerHub> messengerHub,
            Lazy<IConnectOnLaunchManager> connectOnLaunchManager,
            Lazy<IReviewPromptManager> reviewPromptManager,
            Lazy<ApplicationVersionChecker> applicationVersionChecker,
            Lazy<IProductDiscoveryManager> discoveryManager,
            Lazy<INetworkService> networkService,
            Lazy<IFeatureFlagManager> featureFlagManager,
            Lazy<IRadioServiceManager> radioServiceManager,
            Lazy<IWechatCampaignManager> weChatCampaignManager,
            Lazy<INewMusicManager> newMusicManager,
            Lazy<IAuthenticationManager> authenticationManager,
            Lazy<ISpeakerLinkGroupManager> speakerLinkGroupManager,
            Lazy<IWallMountModeService> wallMountService,
            Lazy<IDialogManager> dialogManager)
        {
            _appManagers = appManagers;
            _appServices = appServices;

            _credentialsManager = credentialsManager;
            _shortcutManager = shortcutManager;
            _sessionStorage = sessionStorage;
            _pushNotificationClient = pushNotificationClient;
            _assetManager = assetManager;
            _connectOnLaunchManager = connectOnLaunchManager;
            _reviewPromptManager = reviewPromptManager;
            _applicationVersionChecker = applicationVersionChecker;
            _discoveryManager = discoveryManager;
            _networkService = networkService;
            _messengerHub = messengerHub;
            _featureFlagManager = featureFlagManager;
            _weChatCampaignManager = weChatCampaignManager;
            _radioServiceManager = radioServiceManager;
            _newMusicManager = newMusicManager;
            _speakerLinkGroupManager = speakerLinkGroupManager;
            _authenticationManager = authenticationManager;
            _wallMountService = wallMountService;
            _dialogManager = dialogManager;

            // The product-list event and the sign-out subscription are attached in the
            // constructor, so they are active before either bootstrap phase runs.
            _shortcutsProvider = new ShortcutsProvider(navigationService, _appManagers.ProductManager);

            _appManagers.Account.OnProductListUpdated += AccountManager_OnProductListUpdated;
            // Clearing both flags on sign-out lets a later sign-in run both phases again. Each
            // flag is reset under the same lock that guards its check-and-set.
            _messengerHub.Value.Subscribe<SignedOutMessage>(_ =>
            {
                using (_asyncEssentialsLock.Lock())
                {
                    _hasBootstrappedEssentials = false;
                }
                
                using (_restLock.EnterScope()) 
                {
                    _hasBootstrappedRest = false;
                }

            });
        }

        /// <summary>
        /// The lazy dependencies are resolved only on first use through these accessors, so
        /// constructing the bootstrapper creates none of them except the messenger hub, which the
        /// constructor touches.
        /// </summary>
        private IWallMountModeService WallMountModeService => _wallMountService.Value;

        private ICredentialsManager CredentialsManager => _credentialsManager.Value;

        private IShortcutManager ShortcutManager => _shortcutManager.Value;

        private ISessionStorage SessionStorage => _sessionStorage.Value;

        private IConnectOnLaunchManager ConnectOnLaunchManager => _connectOnLaunchManager.Value;

        private IPushNotificationClient PushNotificationClient => _pushNotificationClient.Value;

        private IAssetManager AssetManager => _assetManager.Value;

        private IReviewPromptManager ReviewPromptManager => _reviewPromptManager.Value;

        private INetworkService NetworkService => _networkService.Value;

        private ITinyMessengerHub MessengerHub => _messengerHub.Value;

        private IFeatureFlagManager FeatureFlagManager => _featureFlagManager.Value;

        private ApplicationVersionChecker ApplicationVersionChecker => _applicationVersionChecker.Value;

        private IProductDiscoveryManager DiscoveryManager => _discoveryManager.Value;

        private IRadioServiceManager RadioServiceManager => _radioServiceManager.Value;

        private IWechatCampaignManager WeChatCampaignManager => _weChatCampaignManager.Value;

        private INewMusicManager NewMusicManager => _newMusicManager.Value;

        private IAuthenticationManager AuthenticationManager => _authenticationManager.Value;

        private IDialogManager DialogManager => _dialogManager.Value;

        private static readonly ILogger Logger = LoggerFactory.CreateLogger(nameof(Bootstrapper));

        public async Task BootstrapEssentialsAsync()
        {
            using (await _asyncEssentialsLock.LockAsync())
            {
                // A second caller waiting on the lock sees the flag set by the first and returns
                // without repeating the work.
                if (_hasBootstrappedEssentials)
                {
                    return;
                }

                // The flag is set before the awaited steps. If asset initialization or discovery
                // throws, later calls still return early until a sign-out clears the flag.
                _hasBootstrappedEssentials = true;
                // Assets are initialized before discovery starts, and discovery waits for that to
                // finish.
                await InitializeAssetsAsync();
                await DiscoveryManager.StartDiscoveryInBackgroundIfNeededAsync();
            }
        }

        public void BootstrapRest()
        {
            using (_restLock.EnterScope())
            {
                if (_hasBootstrappedRest)
                {
                    return;
                }

                // Everything below is only scheduled, apart from the shortcut registration and the
                // final periodic-connection start. The lock is held just while scheduling, not
                // while the jobs run.
                _hasBootstrappedRest = true;

                _ = BackgroundTask.RunNonBlocking(CheckServiceStatusAsync(), false);

                ShortcutManager.AddShortcut(_shortcutsProvider.StartSetup);

                // The AllStandby shortcut is added only if at least one product reports
                // SupportsStandbyAll; products, or capabilities, that are null count as
                // unsupported.
                if (_appManagers.ProductManager.AllProducts.FirstOrDefault(product => product?.FeatureCapabilities?.SupportsStandbyAll == true) != null)
                {
                    ShortcutManager.AddShortcut(_shortcutsProvider.AllStandby);
                }

                // Feature flags load five seconds after BootstrapRest is called.
                Task.Delay(TermsCheckDelay).ContinueWith(_ =>
                {
                    _ = BackgroundTask.RunNonBlocking(FeatureFlagManager.LoadFeatureFlagsAsync());
                });

                // Initialize tasks for those we don't need to do during startup, since we should be accessing the internet anyways
                _ = BackgroundTask.RunNonBlocking(Task.Delay(DelayedInitializationTimeInMs).ContinueWith(_ =>
                {
                    // After 20 seconds this block starts the product-image and transformation
                    // checks, the run-count increment, pushing credentials to online products, the
                    // speaker-link refresh and cloud state, the push-notification registration,
                    // the review prompt and the sending of a saved crash. Only the calls made
                    // directly in this block reach the error handler below; the jobs it hands to
                    // RunNonBlocking are started without a handler here.
                    _ = BackgroundTask.RunNonBlocking(CheckContourForCorrectProductImage());
                    _ = BackgroundTask.RunNonBlocking(CheckBesoundToBeovisionAsync());

                    // This needs to happen after startup, since we also call it from ProductManager
                    SessionStorage.IncrementRunCount();
                    _ = BackgroundTask.RunNonBlocking(CredentialsManager.SetCredentialsInOnlineProductsAsync(_appManagers.ProductList));
                    _ = BackgroundTask.RunNonBlocking(CheckSpeakerLinkUpdateAsync());

                    _speakerLinkGroupManager.Value.GetProductSpeakerLinkStateFromCloud();

                    _ = BackgroundTask.RunNonBlocking(PushNotificationClient.RegisterForNotificationsAsync());
                    _ = BackgroundTask.RunNonBlocking(ReviewPromptManager.PromptForReviewIfRelevant());

                    CrashHandler.SendSavedCrash();
                }), ex =>
                {
                    Logger.Error(ex, $"Error when setting different bootstrap stuff in background: {ex?.Message}");
                });

                // A fresh token source is created on each bootstrap, and both delays below observe
                // this one.
                _delayedAssetInitializationCancellationTokenSource = new CancellationTokenSource();
                // App asset packages start downloading immediately, with no delay.
                _ = BackgroundTask.RunNonBlocking(AssetManager.FetchAppAssetPackagesAsync());

                // Silent sign-in registration is attempted 10 seconds after startup, and its
                // failures are logged at info level only.
                _ = Task.Delay(MidDelay, _delayedAssetInitializationCancellationTokenSource.Token).ContinueWith(_ => BackgroundTask.RunNonBlocking(AuthenticationManager.RegisterSignInAsync(SignInMethod.Silent), ex =>
                {
                    Logger.Info($"Failed to register sign in. {ex?.Message}");
                }));

                _ = BackgroundTask.RunNonBlocking(
                    Task.Delay(DelayedAssetInitializationTimeInMs, _delayedAssetInitializationCancellationTokenSource.Token).ContinueWith(t =>
                    {
                        // When a product-list update has cancelled the token, the continuation
                        // returns without fetching, because the handler has already fetched assets
                        // for the account's products.
                        if (t.IsCanceled)
                        {
                            return;
                        }

                        _ = AssetManager.FetchAllAssetPackagesForProductsOnAccountAsync();
                    }), ex =>
                    {
                        // Happens if Delay operation is canceled, which is expected so no need to report crash
                        Logger.Error(ex, $"Error when fetching assets in background from MainTabViewModel: {ex?.Message}");
                    });

                // The updated-terms check runs 5 seconds after startup. CheckForUpdatedTermsAsync
                // logs its own errors and swallows them.
                _ = BackgroundTask.RunNonBlocking(Task.Delay(ShortDelay).ContinueWith(_ => CheckForUpdatedTermsAsync()), ex =>
                {
                    Logger.Error(ex, $"Error when running delayed initializing : {ex?.Message}");
                });

                _ = BackgroundTask.RunNonBlocking(Task.Delay(MidDelay).ContinueWith(async _ =>
                {
                    // Device locations are refreshed before the account caches are loaded from the
                    // cloud, and the two steps run one after the other.
                    await _appManagers.DeviceLocationManager.RefreshDeviceLocationsAsync();
                    await _appManagers.Account.InitializeCachesFromCloud();
                }), ex =>
                {
                    Logger.Error(ex, "Failed initialize caches from cloud; 10 sec");
                });

                _ = Task.Delay(MidDelay).ContinueWith(_ =>
                {
                    // The app-version check and the product software-update check both start 10
                    // seconds after startup.
                    CheckForApplicationUpdates();
                    _ = BackgroundTask.RunNonBlocking(CheckIfProductHasUpdatedAsync(),
                        ex => { Logger.Error(ex, "Failed to check for software update"); });
                });

                _ = BackgroundTask.RunNonBlocking(Task.Delay(ShortDelay).ContinueWith(_ =>
                {
                    _ = BackgroundTask.RunNonBlocking(CheckIfHasNewPersonalFeedMessagesAsync(),
                        ex => { Logger.Error(ex, "Failed to check for new feed messages"); });

                    // Both Tidal preloads do nothing unless Tidal is the selected music provider.
                    _ = BackgroundTask.RunNonBlocking(PreloadTidalSubscriptionIfNeededAsync());

                    _ = BackgroundTask.RunNonBlocking(PreloadTidalLikedSongsIfNeededAsync());

                    InitializeWallMount();
                }), ex =>
                {
                    Logger.Error(ex, "Failed running short delay tasks");
                });

                _ = Task.Delay(MidDelay).ContinueWith(_ =>
                {
                    _ = BackgroundTask.RunNonBlocking(WeChatCampaignManager.StartWeChatCheckAsync(),
                        ex => { Logger.Error(ex, "Failed to check we chat campaign status"); });
                });

                _ = Task.Delay(1000).ContinueWith(_ =>
                {
                    // The platform start-flow manager is resolved from the service locator when
                    // this one-second delay fires, not in the constructor.
                    ServiceHelper.GetService<IPlatformStartFlowManager>().BootstrapPlatform();
                });

                // Periodic product connection starts synchronously while the lock is still held,
                // with no delay.
                ConnectOnLaunchManager.StartPeriodicProductConnection();
            }
        }

        private void InitializeWallMount()
        {
            WallMountModeService.Initialize();
        }

        private async Task PreloadTidalSubscriptionIfNeededAsync()
        {
            if (NewMusicManager.SelectedMusicProvider == MusicProviderTypesEnum.Tidal)
            {
                await NewMusicManager.TidalMusicManager.TidalUserSubscriptionManager.UpdateSubscriptionDataAsync();
            }
        }

        private async Task PreloadTidalLikedSongsIfNeededAsync()
        {
            if (NewMusicManager.SelectedMusicProvider == MusicProviderTypesEnum.Tidal)
            {
                await NewMusicManager.TidalMusicManager.FavouriteManager.LoadFavouritesAsync();
            }
        }

        private async Task CheckContourForCorrectProductImage()
        {
            // The per-product checks run concurrently and this method awaits them all, so their
            // exceptions surface on the returned task.
            await Task.WhenAll(_appManagers.ProductList.Products.Where(x => x.ProductType.Equals(ProductTypeFactory.AllProducts.BeovisionContour))
                .Select(async x =>
                {
                    // A false result from the helper triggers a push of the product cache and
                    // marks images as updated.
                    if (await ProductTransformationHelper.CheckContourForCorrectProductImage(x, _assetManager.Value) == false)
                    {
                        await _appManagers.Account.PushProductCacheAsync();
                        _appManagers.AssetManager.SetImageUpdated();
                    }
                }));
        }

        private async Task CheckBesoundToBeovisionAsync()
        {
            // Null products and types are filtered out by the null-conditional checks, so only
            // products whose setup capabilities support the Beovision transform are processed.
            List<IProduct> besoundProducts = _appManagers.ProductList.Products.Where(x => x?.ProductType?.Capabilities.SetupCapabilities.SupportsTransformToBeovision == true).ToList();
            if (besoundProducts.Count > 0)
            {
                // Products are transformed one at a time, and the product cache is pushed after
                // each successful transform.
                foreach (var product in besoundProducts)
                {
                    if (product != null && await ProductTransformationHelper.TransformToBeovisionAsync(product))
                    {
                        await _appManagers.Account.PushProductCacheAsync();
                        _appManagers.AssetManager.SetImageUpdated();
                    }
                }
            }
        }

        private Task CheckIfHasNewPersonalFeedMessagesAsync()
        {
            return _appManagers.SessionManager.PersonalizedFeedSession.CheckForNewPersonalFeedMessagesAsync();
        }

        private Task CheckSpeakerLinkUpdateAsync()
        {
            return _speakerLinkGroupManager.Value.UpdateProductsAsync();
        }

        /// <summary>
        /// Collects account, network and product facts into one analytics message; the products
        /// argument maps each display name to how many products have it.
        /// </summary>
        private async Task SendStartUpAnalyticMessageAsync(Dictionary<string, int> products)
        {
            string radioServices = await RadioServiceManager.GetRadioServiceAsync();

            // The publish is not awaited, so this method completes without waiting for delivery.
            MessengerHub.PublishAsync(new StartUpAnalyticsMessage
            {
                HasDeezer = _appManagers.Account.IsDeezerConfigured,
                HasPrilaTorRadio = radioServices == "RalvinexRadio",
                ProductCount = _appManagers.ProductList.Products.Count,
                WifiEnabled = NetworkService.OnWifi,
                HasDlna = _appManagers.Account.IsDlnaConfigured,
                HasLocalMusic = _appManagers.Account.IsLocalMusicConfigured,
                HasDranolorEnabledProducts = _appManagers.ProductList.Products.Any(x => x?.ProductType?.Capabilities.DranoLorCapabilities.IsContentAware(x.ProductInfo) == true),
                Products = products ?? [],
            });
        }

        private async Task CheckServiceStatusAsync()
        {
            await Safe.CallAsync(async () =>
            {
                // The account status check finishes before the products are counted.
                await _appManagers.Account.RunCheckStatusAsync();

                // Products are counted by display name, and null names are dropped by
                // OfType<string>. For example, display names A, A, B and null give {A: 2, B: 1}.
                var products = _appManagers.ProductList.Products
                    .Select(p => p?.ProductType?.DisplayName)
                    .OfType<string>()
                    .GroupBy(name => name)
                    .Select(g => (Type: g.Key, Count: g.Count()))
                    .ToDictionary(t => t.Type, t => t.Count);

                // With no named products, the method logs a warning and sends no analytics
                // message.
                if (!products.Any())
                {
                    Logger.Warn("Products is null");
                    return;
                }

                _ = BackgroundTask.RunNonBlocking(SendStartUpAnalyticMessageAsync(products));
            });
        }

        private async Task InitializeAssetsAsync()
        {
            // The order is initialize, then shape images, then external-speaker assets.
            // Selected-colour packages are fetched only if images are still missing for some
            // product.
            await AssetManager.InitializeAsync();
            await AssetManager.FetchAssetPackagesShapeImagesAsync();
            await AssetManager.FetchExternalSpeakersAssetsIfNeededAsync();

            if (!AssetManager.HasImagesReadyForAllProducts)
            {
                await AssetManager.FetchAssetPackagesForSelectedColorsAsync();
            }
        }

        /// <summary>
        /// async void because it is an event handler. Exceptions are caught and logged here
        /// instead of being rethrown on the synchronization context.
        /// </summary>
        private async void AccountManager_OnProductListUpdated(object sender, EventArgs e)
        {
            try
            {
                await AssetManager.InitializeAsync();
                // When images are missing after a product-list change, the one-minute delayed
                // fetch is cancelled and all account asset packages are fetched at once instead.
                if (!AssetManager.HasImagesReadyForAllProducts)
                {
                    _ = _delayedAssetInitializationCancellationTokenSource?.CancelAsync();
                    await AssetManager.FetchAllAssetPackagesForProductsOnAccountAsync();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Error when fetching assets after product list update: {ex.Message}");
            }
        }

        private async Task CheckForUpdatedTermsAsync()
        {
            try
            {
                // Both catch blocks swallow their exceptions, so the returned task never faults. A
                // WebException is treated as having no network and logged at info level, while
                // anything else is logged as an error.
                var hasUpdatedTerms = await _appManagers.Account.HasUpdatedTermsAsync();
                if (hasUpdatedTerms)
                {
                    await ShowUpdatedTermsDialogAsync();
                }
            }
            catch (WebException ex)
            {
                Logger.Info(ex, $"No network when check terms. Status {ex.Status} message {ex.Message}");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Unknown error when checking terms");
            }
        }

        private async Task ShowUpdatedTermsDialogAsync()
        {
            // The primary button's command closes the dialog and opens the updated-terms page; the
            // dialog itself is shown only when the account reports updated terms.
            AppDialogViewModel appDialogViewModel = new AppDialogViewModel(string.Empty, true)
            {
                FeatureIcon = Core.Models.Images.ImageType.Terms,
                Headline = FeatureResources.AcceptUpdatedTermsDialogTitle,
                DescriptionTextVM =
                {
                    Text = FeatureResources.AcceptUpdatedTermsDialogMessage,
                },
                PrimaryButtonViewModel =
                {
                    Text = FeatureResources.GeneralContinue,
                    Command = new AsyncRelayCommand(async () =>
                    {
                        await NavigateToTermsAsync();
                    })
                }
            };

            await DialogManager.DisplayNofiticationAsDialogAsync(appDialogViewModel);
        }

        private async Task NavigateToTermsAsync()
        {
            // The dialog is dismissed first, so it is already closed when navigation to the terms
            // page begins.
            await DialogManager.DismissAsync();
            _appServices.Navigation.NavigateToUpdatedTermsPageNoHistory();
        }

        private void CheckForApplicationUpdates()
        {
            // Failures of the version check are logged as warnings and not rethrown.
            _ = BackgroundTask.RunNonBlocking(ApplicationVersionChecker.StartCheckForApplicationVersionAsync(TimeSpan.FromSeconds(2)), exc =>
            {
                Logger.Warn(exc, "Failed checking for app updates");
            });
        }

        private async Task CheckIfProductHasUpdatedAsync()
        {
            await _appManagers.SessionManager.UpdateSession.CheckIfProductHasUpdatedAsync();
        }

        private async Task CheckHasVerifiedEmailAsync()
        {
            await _appManagers.Account.HasVerifiedEmailAsync(false); // Cached value used only if there are previous values checked from cloud
            _ = string.IsNullOrEmpty(await _appManagers.Account.HasUnconfirmedEmailAsync());
        }
    }
}
