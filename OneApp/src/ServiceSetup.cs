/*
 * Fills the Android dependency injection container in one extension call that returns the same
 * collection for chaining. It first picks the cloud configuration by build type, then registers
 * the shared services, the Android platform services, the transient product monitor tasks and a
 * BLE sender factory. Most registrations go through the private AddSingletonTogetherWithLazy
 * overloads, which pair a singleton with a Lazy wrapper that resolves the same object from the
 * provider on first use. Between the two main chains it builds the device information record and
 * sets the platform on the shared static BLE scheduler, a side effect outside the container.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Networking;
using Plugin.BLE.Abstractions.Contracts;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.Session;
using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.Cache;
using OneApp.Application.Interfaces.Caches;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Interfaces.ProductSetup.Phases;
using OneApp.Application.Interfaces.Providers;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Application.Interfaces.Uwb;
using OneApp.Application.Monitors;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Dratedex.Interfaces;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Dratedex.Providers;
using OneApp.Cloud;
using OneApp.Cloud.Extensions;
using OneApp.Cloud.Http.Cache;
using OneApp.Core.Data.Mail;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Common;
using OneApp.Core.Interfaces.DFU;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Managers.Bluetooh;
using OneApp.Core.Interfaces.Managers.Bluetooth;
using OneApp.Core.Interfaces.Managers.InAppNotificationManager;
using OneApp.Core.Interfaces.Managers.Music;
using OneApp.Core.Interfaces.Managers.Shortcuts;
using OneApp.Core.Interfaces.Managers.Social;
using OneApp.Core.Interfaces.Monitors;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.PowerLink;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.ProductControl;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.ReleseNotes;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Location;
using OneApp.Core.Models.Product;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Managers;
using OneApp.Mozart;
using OneApp.Platforms.Android.Ble;
using OneApp.Platforms.Android.DFU;
using OneApp.Platforms.Android.Handlers;
using OneApp.Platforms.Android.Interfaces;
using OneApp.Platforms.Android.Managers;
using OneApp.Platforms.Android.Managers.Permissions;
using OneApp.Platforms.Android.Services;
using OneApp.Platforms.Android.Services.MusicPlayer;
using OneApp.Platforms.Android.Services.Networking;
using OneApp.SharedPlatforms.Ble;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Interfaces.Permissions.SpecificPermissions;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.SharedPlatforms.Services.Ble;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Managers;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Dlna;
using OneApp.Sources.Dlna.Api;
using OneApp.Sources.Dlna.Managers;
using OneApp.Sources.Dlna.Managers.Interfaces;
using OneApp.Sources.Dlna.Models;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Utilities;
using OneApp.Utilities.App;
using OneApp.Utilities.IO;
using OneApp.Utilities.Loading;
using OneApp.Utilities.Timers;
using OneApp.Zenith.Providers;
using static OneApp.Unfinished;
using SystemClock = OneApp.Utilities.SystemClock;

namespace OneApp
{
    /// <summary>
    /// Android composition root. It holds only registration helpers and no state of its own, apart
    /// from the static BLE scheduler field it sets.
    /// </summary>
    static class ServiceSetup
    {
        /// <summary>
        /// Registers all application services and records the Android device information. It must
        /// run before the service provider is built, because registrations added afterwards are not
        /// seen by that provider.
        /// </summary>
        public static IServiceCollection SetupServices(this IServiceCollection services)
        {
            // Only Live and LiveInChina get the live configurations. Every other build type,
            // including any added later, falls through to the development configuration.
            if (StaticBuildTypeManager.CurrentBuildType == BuildTypes.Live) {
                // Registered before everything else, although order does not change when objects
                // are built. Each registration is created lazily when first resolved.
                services.AddSingletonTogetherWithLazy<ICloudConfiguration, OneApp.Configuration.CloudConfigurationLive>();
            } else if (StaticBuildTypeManager.CurrentBuildType == BuildTypes.LiveInChina) {
                // Separate live configuration for LiveInChina builds.
                services.AddSingletonTogetherWithLazy<ICloudConfiguration, OneApp.Configuration.CloudConfigurationLiveInChina>();
            } else {
                // Default branch: any build type other than the two above ends up here.
                services.AddSingletonTogetherWithLazy<ICloudConfiguration, OneApp.Configuration.CloudConfigurationDev>();
            }

            // Nothing in this chain is constructed now, with two exceptions. GetConfiguration() is
            // evaluated immediately and stored as an instance, and Connectivity.Current is
            // likewise stored as a fixed instance. Where a service type appears more than once, a
            // single-service resolve returns the last registration, while IEnumerable<T> returns
            // all of them. For example, the two transient ISoundWallAdapter entries resolve singly
            // to DratedexDigitalSpeaker and together to both. ProductList is registered both as itself
            // and as IProductList. The interface forwards to the concrete singleton, so the two resolves
            // yield the same object. The transient Lazy<IProductSnapshotManager> is built fresh
            // per resolve, and its Value is null if no IProductSnapshotManager is registered.
            services.AddSingletonTogetherWithLazy<Cloud.IAppContentClient, Cloud.AppContentClient>()
                    .AddSingletonTogetherWithLazy<IAppConfiguration>(OneApp.Configuration.AppConfigurations.GetConfiguration())
                    .AddSingletonTogetherWithLazy<IETagCache, ETagCache>()
                    .AddSingletonTogetherWithLazy<ICredentialsManager, OneApp.Managers.CredentialsManager>()
                    .AddSingletonTogetherWithLazy<IProductSecurity, Dratedex.Managers.ProductSecurity>()
                    .AddSingletonTogetherWithLazy<IOAuthTokenRequester, OneApp.Cloud.OAuthTokenRequester>()
                    .AddSingletonTogetherWithLazy<IAuthProviderConfiguration, OneApp.Configuration.AuthProviderConfiguration>()
                    .AddSingletonTogetherWithLazy<ISecuredDataProvider, OneApp.Providers.SecuredDataProvider>()
                    .AddSingletonTogetherWithLazy<Core.Interfaces.Storage.IStorageService, OneApp.Services.StorageService>()
                    .AddSingletonTogetherWithLazy<ISessionManager, OneApp.Managers.Session.SessionManager>()
                    .AddSingletonTogetherWithLazy<IFeedbackManager, OneApp.Managers.FeedbackManager>()
                    .AddSingletonTogetherWithLazy<IReviewPromptManager, OneApp.Managers.ReviewPromptManager>()
                    .AddSingletonTogetherWithLazy<IAppLogsProvider, AppLogsProvider>()
                    .AddSingletonTogetherWithLazy<ISessionStorage, OneApp.Services.SessionStorage>()
                    .AddSingletonTogetherWithLazy<IProductLocator, OneApp.Managers.Product.ProductLocator>()
                    .AddSingletonTogetherWithLazy<IAccountManager, OneApp.Managers.AccountManager>()
                    .AddSingletonTogetherWithLazy<IBootstrapper, Utilities.Bootstrapper>()
                    .AddSingletonTogetherWithLazy<IStartFlowManager, OneApp.Managers.StartFlowManager>()
                    .AddSingletonTogetherWithLazy<IABToggleManager, OneApp.Managers.ABToggles.ABToggleManager>()
                    .AddSingletonTogetherWithLazy<IFeatureFlagManager, OneApp.Managers.FeatureFlagManager>()
                    .AddSingletonTogetherWithLazy<INotificationManager, OneApp.Managers.Notification.NotificationManager>()
                    .AddSingletonTogetherWithLazy<Managers.Data.Cache.ICache<Core.Models.Accounts.Account>, Managers.Data.Cache.AccountCache>()
                    .AddSingletonTogetherWithLazy<Managers.Data.Cache.ICache<Core.Models.Accounts.AccountOptions>, Managers.Data.Cache.AccountOptionsCache>()
                    .AddSingletonTogetherWithLazy<Managers.Data.Cache.ICache<ReleaseInformation>, OneApp.Managers.Data.Cache.ReleaseInformationCache>()
                    .AddSingletonTogetherWithLazy<IReleaseInformationListCache, OneApp.Managers.Data.Cache.ReleaseInformationListCache>()
                    .AddSingleton<OneApp.Managers.SheetManager>()
                    .AddSingleton<IDialogService>(p => p.GetRequiredService<OneApp.Managers.SheetManager>())
                    .AddSingleton(p => new Lazy<IDialogService>(() => p.GetService<IDialogService>()))
                    .AddSingletonTogetherWithLazy<ISnackbarManager, OneApp.Managers.Dialogs.SnackbarManager>()
                    .AddSingletonTogetherWithLazy<INavigationService, OneApp.Services.NavigationService>()
                    .AddSingletonTogetherWithLazy<Cloud.IAccessTokenStorage, OneApp.Managers.AccessTokenStorage>()
                    .AddSingletonTogetherWithLazy<IAssetDataStorage, OneApp.Managers.AssetDataStorage>()
                    .AddSingletonTogetherWithLazy<IPowerLinkSpeakerTypeCache, OneApp.Managers.Data.Cache.PowerLinkSpeakerTypeCache>()
                    .AddSingletonTogetherWithLazy<IHttpRequestExecutor, OneApp.Core.Models.Http.HttpRequestExecutor>()
                    .AddSingletonTogetherWithLazy<IProductManager, OneApp.Managers.ProductManager>()
                    .AddSingletonTogetherWithLazy<ISocialLoginManager, OneApp.Managers.Social.SocialLoginManager>()
                    .AddSingletonTogetherWithLazy<IAuthenticationManager, OneApp.Managers.AuthenticationManager>()
                    .AddSingletonTogetherWithLazy<IAppleAuthenticationManager, OneApp.Managers.Social.AppleAuthenticationManager>()
                    .AddSingletonTogetherWithLazy<IGoogleAuthenticationManager, OneApp.Managers.Social.GoogleAuthenticationManager>()
                    .AddSingletonTogetherWithLazy<IMicrosoftAuthenticationManager, OneApp.Managers.Social.MicrosoftAuthenticationManager>()
                    .AddSingletonTogetherWithLazy<ISocialWebAuthenticator, OneApp.Managers.Social.SocialWebAuthenticator>()
                    .AddSingletonTogetherWithLazy<IContactUsInformationCache, OneApp.Managers.Data.Cache.ContactUsInformationCache>()
                    .AddSingletonTogetherWithLazy<IWeChatAuthenticationManager, OneApp.Managers.Social.WeChatAuthenticationManager>()
                    .AddSingletonTogetherWithLazy<IProductFactory, Application.Factories.ProductFactory>()
                    .AddSingletonTogetherWithLazy<IBonjourDiscoveryManager, BonjourDiscoveryManager>()
                    .AddSingletonTogetherWithLazy<IAssetManager, AssetManager>()
                    .AddSingletonTogetherWithLazy<Cloud.IRepository, Cloud.Repository>()
                    .AddSingletonTogetherWithLazy<IProductControlManager, OneApp.Managers.ProductControlManager>()
                    .AddSingletonTogetherWithLazy<ITinyMessengerHub, OneApp.Services.TinyMessengerHub>()
                    .AddSingletonTogetherWithLazy<IAppLoader, AppLoader>()
                    .AddSingletonTogetherWithLazy<ISystemClock, SystemClock>()
                    .AddSingletonTogetherWithLazy<IDeviceService, OneApp.Services.DeviceService>()
                    .AddSingletonTogetherWithLazy<INetworkService, OneApp.Application.Services.NetworkService>()
                    .AddSingletonTogetherWithLazy<IAppServices, OneApp.Services.AppServices>()
                    .AddSingletonTogetherWithLazy<ICollectionCache<ProductInfo>, Managers.Data.Cache.ProductCache>()
                    .AddSingletonTogetherWithLazy<ICollectionCache<LocationItem>, Managers.Data.Cache.LocationCache>()
                    .AddSingletonTogetherWithLazy<Managers.Data.Cache.IPresetCache<Core.Models.Product.ToneTouch.ToneTouchData>, Managers.Data.Cache.PresetCache>()
                    .AddSingletonTogetherWithLazy<ICollectionCache<ProductTypeInfo>, OneApp.Managers.Data.Cache.ProductTypeCache>()
                    .AddSingletonTogetherWithLazy<ICollectionCache<DlnaServer>, OneApp.Managers.Data.Cache.DlnaServerCache>()
                    .AddSingletonTogetherWithLazy<ICollectionCache<DlnaServerPin>, OneApp.Managers.Data.Cache.DlnaServerPinCache>()
                    .AddSingletonTogetherWithLazy<IRegionalCapabilityService, OneApp.Services.RegionalCapabilityService>()
                    .AddSingletonTogetherWithLazy<ProductList>()
                    .AddSingleton<IProductList>(p => p.GetRequiredService<ProductList>())
                    .AddSingleton(p => new Lazy<IProductList>(() => p.GetService<IProductList>()))
                    .AddSingletonTogetherWithLazy<IAppEssentialsService, OneApp.Services.AppEssentialsService>()
                    .AddSingletonTogetherWithLazy<OneApp.Managers.ApplicationVersionChecker>()
                    .AddSingletonTogetherWithLazy<IDeviceLocationManager, DeviceLocationManager>()
                    .AddSingletonTogetherWithLazy<IConnectOnLaunchManager, OneApp.Managers.ConnectOnLaunchManager>()
                    .AddSingletonTogetherWithLazy<IProductTypeManager, OneApp.Managers.ProductTypeManager>()
                    .AddSingletonTogetherWithLazy<IConnectivity>(Connectivity.Current)
                    .AddSingletonTogetherWithLazy<IProductMonitor, OneApp.Application.Monitors.ProductMonitor>()
                    .AddSingletonTogetherWithLazy<IBuildTypeManager, BuildTypeManager>()
                    .AddSingletonTogetherWithLazy<IAppManagers, AppManagers>()
                    .AddSingletonTogetherWithLazy<INewMusicManager, OneApp.Managers.Media.NewMusicManager>()
                    .AddSingletonTogetherWithLazy<ISpeakerLinkGroupManager, OneApp.Managers.SpeakerLinkGroupManager>()
                    .AddSingletonTogetherWithLazy<IApplicationEvents, ApplicationEvents>()
                    .AddSingletonTogetherWithLazy<IMediaServer, OneApp.Platforms.Android.Services.MediaServer>()
                    .AddSingletonTogetherWithLazy<IPlayerManager, OneApp.Managers.PlayerManager>()
                    .AddSingletonTogetherWithLazy<IPlayerHelperService, OneApp.Services.PlayerHelperService>()
                    .AddSingletonTogetherWithLazy<Core.Interfaces.Http.IHttpClientFactory, OneApp.Application.Factories.HttpClientFactory>()
                    .AddSingletonTogetherWithLazy<IConnectionScheduler, OneApp.Managers.ConnectionScheduler>()
                    .AddSingleton<ISheetManager>(p => p.GetRequiredService<OneApp.Managers.SheetManager>())
                    .AddSingleton(p => new Lazy<ISheetManager>(() => p.GetService<ISheetManager>()))
                    .AddSingletonTogetherWithLazy<IDialogManager, OneApp.Managers.Dialogs.DialogManager>()
                    .AddSingletonTogetherWithLazy<IContextMenuManager, OneApp.Managers.Dialogs.ContextMenuManager>()
                    .AddTransient<OneApp.Mozart.Providers.IMozartProductServiceLocator, OneApp.Mozart.Providers.MozartProductServiceLocator>()
                    .AddTransient<IZenithProductServiceLocator, ZenithProductServiceLocator>()
                    .AddSingletonTogetherWithLazy<ITimerFactory,DefaultTimerFactory>()
                    .AddSingletonTogetherWithLazy<IPushNotificationClient, OneApp.Managers.PushNotificationClient>()
                    .AddSingletonTogetherWithLazy<IFirmwareUpdateFactory, OneApp.Application.Ble.Managers.FirmwareUpdateFactory>()
                    .AddSingletonTogetherWithLazy<ICloudFirmwareChecker, OneApp.Application.Services.CloudFirmwareChecker>()
                    .AddSingletonTogetherWithLazy<INetRadioClient, OneApp.Application.Services.Radio.NetRadioClient>()
                    .AddSingletonTogetherWithLazy<IPermissionManager, OneApp.Application.Managers.Permissions.PermissionManager>()
                    .AddSingletonTogetherWithLazy<IProductDiscoveryManager, OneApp.Managers.Product.ProductDiscoveryManager>()
                    .AddTransient<IDratedexProductServiceLocator, DratedexProductServiceLocator>()
                    .AddTransient(p => new Lazy<IProductSnapshotManager>(() => p.GetService<IProductSnapshotManager>()))
                    .AddSingletonTogetherWithLazy<IPlayQueueManipulator, OneApp.Managers.PlayQueueManipulator>()
                    .AddSingletonTogetherWithLazy<OneApp.Syrotec.Utilities.Health.BaldwinHealthUtil>()
                    .AddSingletonTogetherWithLazy<Sources.Radio.Interfaces.IRadioService, OneApp.Application.Services.Radio.RadioService>()
                    .AddSingletonTogetherWithLazy<IRadioServiceManager, OneApp.Application.Managers.RadioServiceManager>()
                    .AddSingletonTogetherWithLazy<INetRadioClient, OneApp.Application.Services.Radio.NetRadioClient>()
                    .AddSingletonTogetherWithLazy<OneApp.Application.Providers.ProductSetup.IProductSetupInitializer, OneApp.Application.Providers.ProductSetup.ProductSetupInitializer>()
                    .AddSingletonTogetherWithLazy<IProductGestureManager, OneApp.Syrotec.Managers.Gestures.SyrotecGestureCustomisationManager>()
                    .AddSingletonTogetherWithLazy<ISoftwareUpdateMonitor, OneApp.Application.SoftwareUpdate.Monitors.SoftwareUpdateMonitor>()
                    .AddSingletonTogetherWithLazy<IProductBatteryManager, OneApp.Mozart.Managers.MozartBatteryManager>()
                    .AddSingletonTogetherWithLazy<IJalnoRoShapeManager, OneApp.Dratedex.Managers.JalnoRoShapeManager>()
                    .AddTransient<ISoundWallAdapter, OneApp.Dratedex.Managers.Sound.DratedexSoundWall>()
                    .AddTransient<ISoundWallAdapter, OneApp.Dratedex.Managers.Sound.DratedexDigitalSpeaker>()
                    .AddSingletonTogetherWithLazy<IASESettingsManager, OneApp.Dratedex.Managers.Settings.DratedexSettingsManager>()
                    .AddSingletonTogetherWithLazy<IMarketingPermissionsManager, OneApp.Application.Managers.MarketingPermissionsManager>()
                    .AddSingletonTogetherWithLazy<ISoftwareUpdateMonitor, OneApp.Application.SoftwareUpdate.Monitors.SoftwareUpdateMonitor>()
                    .AddSingletonTogetherWithLazy<IConfigurationLoader, OneApp.Managers.ConfigurationLoader>()
                    .AddSingletonTogetherWithLazy<ICastEnabledAppsList, OneApp.Services.CastEnabledAppsList>()
                    .AddSingletonTogetherWithLazy<IZaldeLioManager, OneApp.Dratedex.Managers.ZaldeLio.ZaldeLioManager>()
                    .AddSingletonTogetherWithLazy<IMediaNotificationManager, OneApp.Application.Managers.Media.MediaNotificationManager>()
                    .AddSingletonTogetherWithLazy<IRalvinexBleAdapter, OneApp.SharedPlatforms.Interfaces.Ble.RalvinexBleAdapter>()
                    .AddSingletonTogetherWithLazy<IBleConnectedAudioFactory, BleConnectedAudioFactory>()
                    .AddSingletonTogetherWithLazy<ISupportedBleDevices, SupportedBleDevices>()
                    .AddSingletonTogetherWithLazy<IBleDiscovery, BleDiscovery>()
                    .AddSingletonTogetherWithLazy<IBleDiscoveryManager, OneApp.Application.Ble.Managers.BleDiscoveryManager>()
                    .AddSingletonTogetherWithLazy<ITidalApi, TidalApi>()
                    .AddSingletonTogetherWithLazy<IMultiroomManager, OneApp.Application.Managers.MultiroomManager>()
                    .AddSingletonTogetherWithLazy<IFavoritesManager, OneApp.Application.Managers.FavoritesManager>()
                    .AddSingletonTogetherWithLazy<IDeezerMusicManager, DeezerMusicManager>()
                    .AddSingletonTogetherWithLazy<IDeezerIdentity, DeezerIdentityFromCloudManager>()
                    .AddSingletonTogetherWithLazy<IDeezerApi, DeezerApi>()
                    .AddSingletonTogetherWithLazy<ITidalMusicManager, TidalMusicManager>()
                    .AddSingletonTogetherWithLazy<ITidalIdentity, TidalIdentity>()
                    .AddSingletonTogetherWithLazy<ITidalUserSubscriptionManager, OneApp.Sources.Tidal.Managers.TidalUserSubscriptionManager>()
                    .AddSingletonTogetherWithLazy<ICaseManager, Application.Managers.CaseManager>()
                    .AddSingletonTogetherWithLazy<IConnectionPool, OneApp.SharedPlatforms.Helpers.Connection.ConnectionPool>()
                    .AddSingletonTogetherWithLazy<IToneTouchManager, OneApp.Application.Managers.Ixsavex.ToneTouchManager>()
                    .AddSingletonTogetherWithLazy<IRegionManager, OneApp.Application.Managers.RegionManager>()
                    .AddSingletonTogetherWithLazy<IMediaActionSheetManager, Managers.Media.MediaActionSheetManager>()
                    .AddSingletonTogetherWithLazy<IRelovedManager, OneApp.Managers.RelovedManager>()
                    .AddTransient<OneApp.Managers.Media.TidalContentExecutor>()
                    .AddTransient<OneApp.Managers.Media.DeezerContentExecutor>()
                    .AddSingletonTogetherWithLazy<IWallMountModeService, OneApp.Services.WallMountModeService>()
                    .AddSingletonTogetherWithLazy<IFileSystem, AppFileSystem>()
                    .AddSingletonTogetherWithLazy<IDlnaServerManager, DlnaServerManager>()
                    .AddSingletonTogetherWithLazy<IDlnaDiscoveryManager, DlnaDiscoveryManager>()
                    .AddSingletonTogetherWithLazy<IContentBrowser, SimpleContentBrowser>()
                    .AddSingletonTogetherWithLazy<IStreamUploader, OneApp.Managers.StreamUploader>()
                    .AddSingletonTogetherWithLazy<IContinuousCommandManager, OneApp.Managers.ContinuousCommandManager>()
                    .AddSingletonTogetherWithLazy<ISupportGateway, OneApp.Managers.Data.SupportGateway>()
                    .AddSingletonTogetherWithLazy<IEcomUrlManager, OneApp.Application.Managers.EcomUrlManager>()
                    .AddSingletonTogetherWithLazy<IAnalyticsHttpClient, AnalyticsHttpClient>()
                    .AddSingletonTogetherWithLazy<IAnalyticsManager, OneApp.Managers.AnalyticsManager>()
                    .AddSingletonTogetherWithLazy<IIntroductionSheetManager, OneApp.Managers.IntroductionSheetManager>()
                    .AddSingletonTogetherWithLazy<IReleaseNotesManager, OneApp.Managers.ReleaseNotesManager>()
                    .AddSingletonTogetherWithLazy<IImpersonationManager, OneApp.Application.Managers.ImpersonationManager>()
                    .AddSingletonTogetherWithLazy<IWechatCampaignManager, OneApp.Managers.Social.WeChatCampaignManager>()
                    .AddSingletonTogetherWithLazy<INewProductInHomeManager, OneApp.Managers.Product.NewProductInHomeManager>()
                    .AddSingletonTogetherWithLazy<OneApp.Services.Bluetooth.IBluetoothConnectionMonitor, OneApp.Services.Bluetooth.BluetoothConnectionMonitor>()
                    .AddSingletonTogetherWithLazy<IBrowserService, OneApp.Services.BrowserService>()
                    .AddSingletonTogetherWithLazy<IProductsState, OneApp.Helpers.Product.ProductsState>()
                    .AddSingletonTogetherWithLazy<IDealerManager, DealerManager>()
                    .AddSingletonTogetherWithLazy<IBackgroundSoftwareUpdateExecutor, BackgroundSoftwareUpdateExecutor>()
                    .AddSingleton<OneApp.Services.NativeBackgroundSoftwareUpdateExecutor>()
                    .AddSingletonTogetherWithLazy<ISetupTaskExecutor, OneApp.Application.Providers.ProductSetup.Tasks.SetupTaskExecutor>()
                    .AddSingletonTogetherWithLazy<IProductSetupConductor, OneApp.Application.Providers.ProductSetup.ProductSetupConductor>()
                    .AddSingletonTogetherWithLazy<OneApp.Application.Providers.ProductSetup.IProductSetupInitializer, OneApp.Application.Providers.ProductSetup.ProductSetupInitializer>()
                    .AddSingletonTogetherWithLazy<ICommonPhases, OneApp.Application.Providers.ProductSetup.Phases.Facades.CommonPhases>()
                    .AddSingletonTogetherWithLazy<IConnectedAudioPhases, OneApp.Application.Providers.ProductSetup.Phases.Facades.ConnectedAudioPhases>()
                    .AddSingletonTogetherWithLazy<IPortableAudioPhases, OneApp.Application.Providers.ProductSetup.Phases.Facades.PortableAudioPhases>()
                    .AddSingletonTogetherWithLazy<ILegacyAudioPhases, OneApp.Application.Providers.ProductSetup.Phases.Facades.LegacyAudioPhases>()
                    .AddSingletonTogetherWithLazy<IShapeAudioPhases, OneApp.Application.Providers.ProductSetup.Phases.Facades.ShapeAudioPhases>()
                    .AddSingletonTogetherWithLazy<IStagedAudioPhases, OneApp.Application.Providers.ProductSetup.Phases.Facades.StagedAudioPhases>()
                    .AddSingletonTogetherWithLazy<IPhasesFacade, OneApp.Application.Providers.ProductSetup.Phases.Facades.PhasesFacade>()
                    .AddSingletonTogetherWithLazy<IBlePortableAudioFactory, OneApp.Application.Factories.BlePortableAudioFactory>()
                    .AddSingletonTogetherWithLazy<ISetupPrerequisitesVerifier, OneApp.Application.Providers.ProductSetup.SetupPrerequisitesVerifier>()
                    .AddSingletonTogetherWithLazy<IBlePortableAudioFactory, Application.Factories.BlePortableAudioFactory>()
                    .AddSingletonTogetherWithLazy<ISetupTaskFactory, OneApp.Application.Providers.ProductSetup.SetupTaskFactory>()
                    .AddSingletonTogetherWithLazy<IProductCloudConnector, OneApp.Application.Managers.ProductCloudConnector>()
                    .AddSingletonTogetherWithLazy<ICaseManager, Application.Managers.CaseManager>()
                    .AddSingletonTogetherWithLazy<IWifiCredentialStorage, OneApp.Application.Managers.WifiCredentialStorage>()
                    .AddSingletonTogetherWithLazy<IWifiCredentialStorage, OneApp.Application.Managers.WifiCredentialStorage>()
                    .AddSingletonTogetherWithLazy<IBlePortableAudioFactory, Application.Factories.BlePortableAudioFactory>()
                    .AddSingletonTogetherWithLazy<IConnectedAudioInfoManager, OneApp.Application.Managers.ConnectedAudioInfoManager>()
                    .AddSingletonTogetherWithLazy<IMozartProductByIpResolver, MozartProductByIpResolver>()
                    .AddSingletonTogetherWithLazy<IConnectedAudioBleConnectionHelper, OneApp.SharedPlatforms.Helpers.ConnectedAudioBleConnectionHelper>()
                    .AddSingletonTogetherWithLazy<OneApp.Application.Interfaces.Managers.ISweetSpotManager, OneApp.Application.Managers.SweetSpotManager>()
                    .AddSingletonTogetherWithLazy<IScaleService, OneApp.Platforms.Android.Services.ScaleService>()
                    .AddSingletonTogetherWithLazy<Dratedex.Interfaces.Managers.ISoundManager, OneApp.Dratedex.Managers.Sound.SoundManager>()
                    .AddSingletonTogetherWithLazy<Dratedex.Interfaces.Managers.IDigitalPowerlinkSetup, OneApp.Dratedex.Managers.Sound.DigitalPowerlinkSetup>()
                    .AddSingletonTogetherWithLazy<Dratedex.Interfaces.Managers.ISoundWallSetup, OneApp.Dratedex.Managers.Sound.SoundWallSetup>()
                    .AddSingletonTogetherWithLazy<ISoftAPConnector, OneApp.Application.Providers.ProductSetup.SoftAPConnector>()
                    .AddSingletonTogetherWithLazy<IStereoPairingManager, OneApp.Managers.Product.ProductControl.StereoPairingManager>()
                    .AddSingletonTogetherWithLazy<IDlnaServerFactory, DlnaServerFactory>()
                    .AddSingletonTogetherWithLazy<IAllowRemoteDiagnosticsManager, AllowRemoteDiagnosticsManager>()
                    .AddSingletonTogetherWithLazy<IIntegratedSetupInfoProvider, OneApp.Application.Providers.IntegratedSetupInfoProvider>()
                    .AddSingletonTogetherWithLazy<IWirelessNetworkSetupManager, OneApp.Application.Managers.WirelessNetworkSetupManager>()
                    .AddSingletonTogetherWithLazy<INativePromptService, OneApp.Platforms.Android.Services.NativePromptService>()
                    .AddSingletonTogetherWithLazy<IDlnaApi, DlnaApi>()
                    .AddSingletonTogetherWithLazy<IWakeOnLanManager, OneApp.Managers.WakeOnLanManager>()
                    .AddSingletonTogetherWithLazy<ISyrotecDialogManager, Managers.Dialogs.SyrotecDialogs.SyrotecDialogManager>()
                    .AddSingletonTogetherWithLazy<CrashHandler>()
            ;

            // Setup
            var deviceCapabilities = new OneApp.Core.Models.DeviceInfo.CoreDeviceInformation(
                PlatformType.Android,
                AppDeviceType.MobilePhone,
                DeviceInfo.Version,
                Platforms.Android.Extensions.DeviceCapabilities.IsThisAdaxEnabledPhone());
            // Set during registration, before the provider exists. Any BLE component constructed
            // later therefore already sees Android as the platform. The value is static and
            // shared, so it is not scoped to this container.
            OneApp.SharedPlatforms.Ble.BleScheduler.Instance.PlatformType = PlatformType.Android;

            // Android-specific implementations. deviceCapabilities is captured once here, so its
            // Android version and capability flag are fixed for the lifetime of the process.
            // INowPlayingService appears twice with the same implementation. The last registration
            // decides single resolves, and IEnumerable<INowPlayingService> would yield two
            // separate instances.
            services.AddSingletonTogetherWithLazy<IMulticastLockManager, OneApp.Platforms.Android.Services.Bonjour.MulticastLockManager>()
                    .AddSingletonTogetherWithLazy<IBonjourDiscovery, OneApp.Application.Networking.Bonjour.Zeroconf.ZeroconfDiscovery>()
                    .AddSingletonTogetherWithLazy<IShortcutManager, OneApp.Managers.ShortcutManager>()
                    .AddSingletonTogetherWithLazy<ILanguageProvider, Platforms.Android.Utilities.LanguageProvider>()
                    .AddSingletonTogetherWithLazy<INetworkPlatformAdapter, NetworkPlatformAdapter>()
                    .AddSingletonTogetherWithLazy<ICookieContainer, Platforms.Android.Managers.CookieContainer>()
                    .AddSingletonTogetherWithLazy(deviceCapabilities)
                    .AddSingletonTogetherWithLazy<IDeviceInfoProvider, OneApp.Platforms.Android.Managers.DeviceInfoProvider>()
                    .AddSingletonTogetherWithLazy<IInfoCenterService, InfoCenterService>()
                    .AddSingletonTogetherWithLazy<ILocationPermissionManager, OneApp.Platforms.Android.Managers.Permissions.LocationPermissionManager>()
                    .AddSingletonTogetherWithLazy<ILocalNotificationManager, OneApp.Platforms.Android.Managers.Notifications.AndroidLocalNotificationManager>()
                    .AddSingletonTogetherWithLazy<IMailComposerService, OneApp.Managers.MailComposerService>()
                    .AddSingletonTogetherWithLazy<IBluetoothPermissionManager, Platforms.Android.Managers.Permissions.BluetoothPermissionManager>()
                    .AddSingletonTogetherWithLazy<ILocalMediaPermissionManager, Platforms.Android.Managers.Permissions.LocalMediaPermissionManager>()
                    .AddSingletonTogetherWithLazy<IPushNotificationPermissionManager, OneApp.Platforms.Android.Managers.Permissions.PushNotificationPermissionManager>()
                    .AddSingletonTogetherWithLazy<ILocalNetworkPermissionManager, OneApp.Platforms.Android.Managers.Permissions.LocalNetworkPermissionManager>()
                    .AddSingletonTogetherWithLazy<OneApp.Application.Services.Radio.INowPlayingService, Platforms.Android.Services.Player.MediaNotification.NowPlayingService>()
                    .AddSingletonTogetherWithLazy<IAppLocationManager, Platforms.Android.Managers.AppLocationManager>()
                    .AddSingletonTogetherWithLazy<OneApp.Application.Services.Radio.INowPlayingService, Platforms.Android.Services.Player.MediaNotification.NowPlayingService>()
                    .AddSingletonTogetherWithLazy<IBluetoothManager, OneApp.Platforms.Android.Managers.AppBluetoothManager>()
                    .AddSingletonTogetherWithLazy<IAudioConnectionManager, OneApp.Platforms.Android.Managers.AudioConnectionManager>()
                    .AddSingletonTogetherWithLazy<IDeepLinkingManager, OneApp.Managers.AndroidDeepLinkingManager>()
                    .AddSingletonTogetherWithLazy<OneApp.Application.Factories.IHttpMessageHandlerFactory, HttpMessageHandlerFactory>()
                    .AddSingletonTogetherWithLazy<IExternalAccessoryService, Platforms.Android.Services.ExternalAccessoryService>()
                    .AddSingletonTogetherWithLazy<Syrotec.Managers.SoftwareUpdate.IBackgroundSoftwareUpdateTransferHandler, AndroidBackgroundSoftwareUpdateTransferHandler>()
                    .AddSingletonTogetherWithLazy<IUltraWideBandManager, OneApp.Managers.UltraWideBandManager>()
                    .AddSingletonTogetherWithLazy<IUltraWideBandPermissionManager, UltraWideBandPermissionManager>()
                    .AddSingletonTogetherWithLazy<IExternalAppService, AndroidExternalAppService>()
                    .AddSingletonTogetherWithLazy<IAndroidPushNotificationService, OneApp.Managers.AndroidPushNotificationService>()
                    .AddSingletonTogetherWithLazy<Plugin.FirebasePushNotifications.IFirebasePushNotification, Plugin.FirebasePushNotifications.FirebasePushNotificationManager>()
                    .AddSingletonTogetherWithLazy<OneApp.Managers.IPlatformStartFlowManager, OneApp.Managers.PlatformStartFlowManager>()
                    .AddSingletonTogetherWithLazy<Application.Interfaces.Services.IWakeOnLanService, OneApp.Platforms.Android.Services.WakeOnLanService>()
                    .AddSingletonTogetherWithLazy<IBleDisconnector, AndroidBleDisconnector>()
                    .AddSingletonTogetherWithLazy<IPlatformLoggerFactory, OneApp.Platforms.Android.Logging.AndroidPlatformLoggerFactory>()
                    .AddSingleton<SoftwareUpdateService>();

            // The monitor tasks are transient, so every resolve of IProductMonitorTask[] builds a
            // new array of new task objects. Array order is fixed as listed. If any of the four
            // registrations were removed, GetService would return null and leave a null element
            // instead of failing.
            services.AddTransient<ProductDeviceInfoMonitorTask>()
                    .AddTransient<ProductIntegratedSetupDetectionTask>()
                    .AddTransient<ProductSpeakerLinkSetupDetectionTask>()
                    .AddTransient<ProductDratedexUpdateMonitorTask>()
                    .AddTransient(p => new IProductMonitorTask[] {
                        p.GetService<ProductDeviceInfoMonitorTask>(),
                        p.GetService<ProductIntegratedSetupDetectionTask>(),
                        p.GetService<ProductSpeakerLinkSetupDetectionTask>(),
                        p.GetService<ProductDratedexUpdateMonitorTask>()
                    })
                    .AddTransient(p => new Func<ICharacteristic, IBleDataSender>(characteristic =>
                    {
                        // Each call creates a new sender bound to the given characteristic. The
                        // container does not track or dispose these senders, so the caller owns
                        // them.
                        return new AndroidBleDataSender(characteristic);
                    }));

            DE16.REFACTOR("^^ Make the transient func into a service to keep the code cleaner");
            // Returns the same collection so the call can be chained from start-up code.
            return services;
        }

        /// <summary>
        /// Registers an already built instance. Anything the instance reads from the device is
        /// captured at the time of this call.
        /// </summary>
        private static IServiceCollection AddSingletonTogetherWithLazy<TImplementation>(
            this IServiceCollection serviceDescriptors, TImplementation instance)
            where TImplementation : class
        {
            // The Lazy adds no deferral here, since the instance already exists. It only lets
            // consumers that take Lazy<T> get this object. The service type is the compile-time
            // type of the argument, not any interface it implements. The container does not
            // dispose instances passed in this way.
            return serviceDescriptors.AddSingleton(instance).AddSingleton(p => new Lazy<TImplementation>(() => p.GetService<TImplementation>()));
        }

        /// <summary>
        /// Concrete-type registration with a matching Lazy. Consumers must ask for the concrete
        /// type, because no interface is registered here.
        /// </summary>
        private static IServiceCollection AddSingletonTogetherWithLazy<TImplementation>(
            this IServiceCollection serviceDescriptors)
            where TImplementation : class
        {
            // The container builds the instance on first resolve. The Lazy is created with the
            // default thread-safe mode, so concurrent first Value reads still get a single
            // instance.
            return serviceDescriptors.AddSingleton<TImplementation>().AddSingleton(p => new Lazy<TImplementation>(() => p.GetService<TImplementation>()));
        }

        /// <summary>
        /// Main overload used by the chains below. TImplementation must implement TService, so a
        /// mismatched pair fails at compile time rather than at resolve time.
        /// </summary>
        private static IServiceCollection AddSingletonTogetherWithLazy<TService, TImplementation>(
            this IServiceCollection serviceDescriptors)
            where TService : class
            where TImplementation : class, TService
        {
            // Registers TService as a singleton and also a singleton Lazy<TService> that resolves
            // it through the root provider on first Value. Both return the same instance. This
            // lets consumers break constructor cycles or defer costly construction. If TService is
            // registered again later, both the direct and the lazy path follow the last
            // registration. If it is never registered, GetService yields null and Value is null
            // rather than throwing.
            return serviceDescriptors.AddSingleton<TService, TImplementation>().AddSingleton(p => new Lazy<TService>(() => p.GetService<TService>()));
        }
    }
}
