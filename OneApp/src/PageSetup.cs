/*
 * Registers the app's page and view types with the Microsoft dependency-injection container
 * through one extension method on IServiceCollection, which startup code calls while assembling
 * its services. Each type is registered under its own concrete class. Navigation code later asks
 * the provider for exactly that class and gets it back with its constructor arguments filled from
 * other registrations. Six types are singletons: the music, radio and player screens and the two
 * product-control pages. Every other entry is transient and yields a new object on each resolve.
 * Nothing is constructed here, and the entries only take effect in a provider built after this
 * method has run.
 */
using Microsoft.Extensions.DependencyInjection;
using OneApp.Helpers;
using OneApp.Pages;
using OneApp.Pages.Auth;
using OneApp.Pages.BrandProtection;
using OneApp.Pages.ChinaSpecific;
using OneApp.Pages.Features.Homes;
using OneApp.Pages.Media;
using OneApp.Pages.Media.Deezer;
using OneApp.Pages.Menu;
using OneApp.Pages.Menu.Account;
using OneApp.Pages.Menu.About;
using OneApp.Pages.Menu.Developer;
using OneApp.Pages.Menu.Developer.ABToggles;
using OneApp.Pages.Menu.Developer.RalvinexDesignSystem;
using OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;
using OneApp.Pages.Menu.Developer.Certification;
using OneApp.Pages.Menu.Developer.Discovery;
using OneApp.Pages.Menu.Developer.Playground;
using OneApp.Pages.Menu.Developer.Products.Syrotec;
using OneApp.Pages.Menu.Developer.UwbDiagnostics;
using OneApp.Pages.Menu.Permissions;
using OneApp.Pages.Menu.Settings;
using OneApp.Pages.Menu.Support;
using OneApp.Pages.Modular;
using OneApp.Pages.Music;
using OneApp.Pages.Music.Deezer;
using OneApp.Pages.Music.HomeMedia;
using OneApp.Pages.Music.Spotify;
using OneApp.Pages.Music.Tidal;
using OneApp.Pages.Notifications;
using OneApp.Pages.Player;
using OneApp.Pages.Products;
using OneApp.Pages.Products.DualMode;
using OneApp.Pages.Products.Features;
using OneApp.Pages.Products.Guides;
using OneApp.Pages.Products.InfoDetails;
using OneApp.Pages.Products.InfoDetails.Soundbar;
using OneApp.Pages.Products.Internal;
using OneApp.Pages.Products.puc;
using OneApp.Pages.Products.Selector;
using OneApp.Pages.Products.Settings;
using OneApp.Pages.Products.Settings.Developer;
using OneApp.Pages.Products.Settings.Google;
using OneApp.Pages.Products.Settings.Light;
using OneApp.Pages.Products.Settings.ListeningPosition;
using OneApp.Pages.Products.Settings.ListeningPosition.Edit;
using OneApp.Pages.Products.Settings.Remote;
using OneApp.Pages.Products.Settings.Sources;
using OneApp.Pages.Products.Settings.Swap;
using OneApp.Pages.Products.Settings.Swap.EarbudSwap;
using OneApp.Pages.Products.Settings.JalnoRoShape;
using OneApp.Pages.Products.Settings.TVStand;
using OneApp.Pages.Products.Settings.ListeningPosition.TVStand;
using OneApp.Pages.Products.Settings.ListeningPosition.Edit.TVStand;
using OneApp.Pages.Products.Settings.USBConnectedSpeaker;
using OneApp.Pages.Products.Software;
using OneApp.Pages.Products.Support;
using OneApp.Pages.ProductSetup.Alexa;
using OneApp.Pages.ProductSetup.Bluetooth;
using OneApp.Pages.ProductSetup.Chromecast;
using OneApp.Pages.ProductSetup.Common;
using OneApp.Pages.ProductSetup.Generic;
using OneApp.Pages.ProductSetup.Google;
using OneApp.Pages.ProductSetup.Hardware;
using OneApp.Pages.ProductSetup.Portable;
using OneApp.Pages.ProductSetup.Remote;
using OneApp.Pages.ProductSetup.SoftwareUpdate;
using OneApp.Pages.ProductSetup.Sound;
using OneApp.Pages.ProductSetup.SpeakerConnection;
using OneApp.Pages.ProductSetup.StereoPair;
using OneApp.Pages.ProductSetup.Support;
using OneApp.Pages.ProductSetup.Tutorial;
using OneApp.Pages.ProductSetup.Wifi;
using OneApp.Pages.ProductControl;
using OneApp.Pages.ProductControl.Alarms;
using OneApp.Pages.ProductControl.BluetoothManagement;
using OneApp.Pages.ProductControl.GestureCustomisation;
using OneApp.Pages.ProductControl.Xbox;
using OneApp.Pages.Store;
using OneApp.Pages.VoiceAssistance;
using OneApp.Pages.Warranty;
using OneApp.Pages.ProductControl.ListeningModes;
using OneApp.Pages.TVStand;
using OneApp.Pages.TV;
using OneApp.Views;
using OneApp.Views.ZaldeLio;
using OneApp.Views.ProductControl.HeadsetControls;
using OneApp.Views.ProductControl.HeadsetControls.AutomaticOnOff;
using OneApp.Views.ProductControl.HeadsetControls.CustomizableUI;
using OneApp.Views.ProductControl.SoundControl;
using OneApp.Views.ProductControl.SoundControl.AdvancedSound;
using OneApp.Views.ProductSetup.Chromecast;
using OneApp.Views.ProductSetup.SoftwareUpdate;
using OneApp.Views.Support;
using OneApp.Views.VoiceLanguage;
using OneApp.Pages.ZaldeLio;
using OneApp.Layouts.Archetypes.ExamplesViews;
using OneApp.Services;
using OneApp.Pages.Radio;
using OneApp.Pages.Notifications.Introductions;
using OneApp.Pages.ConnectedSpeakers;
using OneApp.Pages.Product.Headphones.CapTouch;
using OneApp.Controls.AppControls;
using OneApp.Pages.ProductSetup.Sound.Spatial;
using OneApp.Pages.ProductSetup.Sound.Rigel;
using OneApp.Pages.Products.Settings.Swap.CaseSwap;
using OneApp.Pages.ProductSetup.Sound.Common;
using OneApp.Pages.ProductSetup.Generic.Bonding;
using OneApp.Pages.ProductSetup.Generic.Bonding.Light;
using OneApp.Pages.Products.Settings.Press;
using OneApp.Pages.ProductSetup.Generic.Bonding.Press;
using OneApp.Pages.Products.Settings.Press.Detail;
using OneApp.Pages.Menu.Developer.Playground.Products;
using OneApp.Pages.Notifications.Introductions.Factories;
using OneApp.Pages.Menu.Developer.Playground;

namespace OneApp;

/// <summary>
/// Holds the container registrations for every page and view, so that navigation can resolve them
/// by type along with their constructor dependencies.
/// </summary>
static class PageSetup
{
    /// <summary>
    /// Adds registrations only. No page is built here; each one is constructed the first time it is
    /// resolved. Returns the same collection so calls can be chained at startup. A page missing
    /// from this list cannot be resolved from the container: GetRequiredService throws for it, and
    /// GetService returns null.
    /// </summary>
    public static IServiceCollection SetupPages(this IServiceCollection services)
    {
        Unfinished.MAUITransition.TODO("Have page and pagemodels in same file after each other... and a reflection test, to ensure all are registered.");
        
        // Transient: every resolve builds a new instance, so no state carries over from an earlier
        // visit to this view.
        services.AddTransient<MenuAccountSelectStoreView>();
      
        // Singleton: one instance lives for the whole app lifetime. Scroll position, loaded
        // content and bindings survive navigating away and back. Anything this page takes in its
        // constructor is also held for the app lifetime, so a scoped dependency here would be
        // captured by the root provider.
        services.AddSingleton<MusicPage>();
        // Shared like MusicPage, so radio content and state persist between visits instead of
        // being rebuilt.
        services.AddSingleton<RadioPage>();
        // When a type has more than one registration, resolving a single instance uses the last
        // one. Both entries here are transient, so any resolve returns a new instance.
        services.AddTransient<HomesCreatePage>();
        services.AddTransient<HomesCreatePage>();
        // The container looks registrations up by type, not by position. Moving a line anywhere in
        // this method changes nothing, unless it swaps the order of two entries for the same type,
        // because for those the last one wins.
        services.AddTransient<HomesEditPage>();
        services.AddTransient<HomesPage>();
        // Registration does not inspect constructors. If IxnerenMainPage asked for a type that no
        // registration provides, this method would still succeed, and the failure would appear
        // only when the page is first resolved.
        services.AddTransient<IxnerenMainPage>();
            
        // Each call appends one descriptor whose service type and implementation type are the same
        // class. A request for a base class or an interface that LightSettingsPage happens to
        // implement will not find this entry.
        services.AddTransient<LightSettingsPage>();
        services.AddTransient<LogViewerPage>();
        // Listening Position
        services.AddTransient<ListeningPositionListPage>();
        // The listening-position editors are separate transient registrations. Opening the role,
        // distance and level editors one after another gives three independent objects, and
        // nothing is shared through the page objects themselves.
        services.AddTransient<ListeningPositionEditRoleInfoPage>();
        services.AddTransient<ListeningPositionEditDistanceInfoPage>();
        services.AddTransient<ListeningPositionEditLevelInfoPage>();
        services.AddTransient<ListeningPositionEditRedirectionLevelPage>();
        services.AddTransient<ListeningPositionEditBassManagementPage>();
        services.AddTransient<ListeningPositionRoomCompensationOnlyPage>();
        services.AddTransient<ListeningPositionEditLevelPage>();
        services.AddTransient<ListeningPositionEditDistancePage>();
        services.AddTransient<ListeningPositionEditRolePage>();
        services.AddTransient<ListeningPositionSingleEditPage>();
        // Resolving ListeningPositionEditPage twice returns two different references, so
        // ReferenceEquals on them is false. For the singleton MusicPage above, both resolves
        // return the same object and the same check is true.
        services.AddTransient<ListeningPositionEditPage>();

        // When a type has several public constructors, the container picks the one with the most
        // parameters it can satisfy from registered services. A page whose every constructor needs
        // an unregistered type cannot be built at all.
        services.AddTransient<USBSpeakerSetupPage>();
        services.AddTransient<SyrotecCustomisableUIPage>();
        services.AddTransient<PortableAudioGVATogglePage>();
        services.AddTransient<ProductControlsGuidePage>();
        services.AddTransient<SpatialAudioInfoPage>();
            
        // RadioSortingPage is transient while RadioPage is a singleton. If the sorting page took
        // RadioPage in its constructor, it would receive the shared instance. If RadioPage took
        // the sorting page, one sorting page would be pinned for the app lifetime.
        services.AddTransient<RadioSortingPage>();
        services.AddTransient<ForcedProductControlPage>();
 
        // Account and access pages from here on are rebuilt per resolve. Whatever one of them
        // holds in its own fields, such as partly entered input, is gone when the page is resolved
        // again.
        services.AddTransient<ResetPasswordPage>();
        services.AddTransient<EditListeningModeZaldeLioPage>();
        services.AddTransient<MenuAccountControlFinalizationAddProductPage>();
        services.AddTransient<MenuAccountControlFinalizationPage>();
        services.AddTransient<MenuAccessCodePage>();
        services.AddTransient<MenuTakeControlPage>();
        services.AddTransient<MenuGiveControlPage>();
        services.AddTransient<MenuAccessControlPage>();

        // These entries are added regardless of region or market. An entry that is never resolved
        // costs only its descriptor, because no instance exists until something asks for the type.
        services.AddTransient<AcceptTermsAndConditionsForChinaPage>();
        services.AddTransient<WarrantyRequestPage>();
        services.AddTransient<WarrantyRequestListPage>();
        services.AddTransient<MenuProactiveServicePage>();
        services.AddTransient<ProductSupportedSpeakersView>();

        // If a transient page here implements IDisposable and is resolved from the root provider,
        // the provider keeps a reference to it until the provider itself is disposed. Each such
        // resolve therefore adds one tracked object.
        services.AddTransient<IxnerenActivatePage>();
        services.AddTransient<FakeConnectedSpeakersPage>();
        services.AddTransient<UploadFilePage>();
        services.AddTransient<BeamControlPage>();
        services.AddTransient<BeamGroupControlPage>();
        services.AddTransient<GoogleChromecast2HelpImprovePage>();
        services.AddTransient<GoogleChromecast2TermsAndPrivacyPage>();

        // A transient page that takes a singleton service in its constructor receives the one
        // shared instance. State kept in that service survives between visits, even though the
        // page object itself does not.
        services.AddTransient<XboxPairingPage>();
        services.AddTransient<VoiceLanguageSelectionPage>();
        services.AddTransient<LanguageUpdateSoftwarePage>();
        services.AddTransient<ConfigureVoicePromptsPage>();

        services.AddTransient<ProductInfoIntegrationsPage>();

        services.AddTransient<ShowChinesePrivacyPolicyOrTermsAndConditionsPage>();
        services.AddTransient<DualModePage>();
        services.AddTransient<SwapCaseLandingPagePage>();
        services.AddTransient<MaintenancePage>();

        // The two source edit pages are distinct types, so each needs its own entry. Registering
        // one never makes the other resolvable, even if they share a base class.
        services.AddTransient<ProductMozartSourceEditPage>();
        services.AddTransient<ProductDRATEDEXSourceEditPage>();
            
        // The PUC pages form a wizard from intro through device and input lists. Being transient,
        // re-entering the wizard starts fresh.
        services.AddTransient<PUCStandbyOptionPage>();
        services.AddTransient<PUCInputListPage>();
        services.AddTransient<PUCDeviceListPage>();
        services.AddTransient<PUCTutorialPlacePUCPage>();
        services.AddTransient<PUCTutorialPage>();
        // Each wizard step resolves to its own object. Asking for PUCAddDevicePage a second time
        // during one pass through the steps builds another instance rather than returning the
        // first.
        services.AddTransient<PUCAddDevicePage>();
        services.AddTransient<PUCIntroPage>();

        // The service provider reads this collection when it is built. Registrations added to the
        // collection afterwards, including any line appended here late, are not seen by a provider
        // that already exists, so this method has to run before the build.
        services.AddTransient<ThirdPartyDevicesPage>();

        services.AddTransient<EditProjectorModePage>();
        services.AddTransient<AcceptUpdatedTermsPage>();
        services.AddTransient<SeeMoreMarketingPermissionsPage>();

        // No factory is given for any of these types, so the container can only pass registered
        // services to their constructors. Per-visit values cannot reach a page through its
        // constructor by this route.
        services.AddTransient<ConnectToHotspotPage>();
        services.AddTransient<ProductFeedbackPage>();
        services.AddTransient<MenuRemoteSupportPage>();
        services.AddTransient<InAppRemotePage>();
        services.AddTransient<NotImplementedYetPage>();
        services.AddTransient<StereoPairingDiagnosticsPage>();
        services.AddTransient<EqualizerPage>();
        services.AddTransient<DRATEDEXSignalInfoPage>();
        services.AddTransient<MozartSignalInfoPage>();
        services.AddTransient<GoogleHomeCompletedPage>();
        // The generic overload used throughout only requires a class type. A type the container
        // cannot instantiate, such as an abstract class, would still compile here and fail on
        // resolve instead.
        services.AddTransient<GoogleCastPage>();

        services.AddTransient<GoogleCastLearnPage>();
        services.AddTransient<GoogleCastEnabledAppsPage>();
        services.AddTransient<ExternalAppsPage>();
        services.AddTransient<LockScreenControlsPage>();

        // The TV and modular setup pages are transient. If the same page type is resolved twice
        // while an earlier instance is still on screen, two live objects of that type exist at
        // once, each with its own bindings.
        services.AddTransient<ModularSetupPage>();
        services.AddTransient<RestartTvPage>();
        services.AddTransient<EnsureTvSetupPage>();
        services.AddTransient<InitialTvScreenSetupPage>();
        services.AddTransient<InstallTvAppPage>();
        services.AddTransient<PowerLinkSpeakersPage>();
        services.AddTransient<PowerLinkSpeakerRolePage>();
        services.AddTransient<ThirdPartySpeakersPage>();
        services.AddTransient<WisaSearchPage>();
        services.AddTransient<DigitalPowerlinkConnectPage>();
        services.AddTransient<ConnectedSpeakersWelcomePage>();
        services.AddTransient<ConnectedSpeakersOverviewPage>();   
        // Every call adds one descriptor to the collection, so the count grows by one per line.
        // For HomesCreatePage above, two calls leave two descriptors for that single type.
        services.AddTransient<PreUpdateWarningPage>();
        services.AddTransient<BothSidesMustBeTurnedOnPage>();
        services.AddTransient<CaseUpdateWarningPage>();
        services.AddTransient<PushNotificationPermissionDetailsPage>();
        services.AddTransient<NotificationDetailPage>();
        services.AddTransient<NotificationCenterPage>();
        // The TV stand standby, move and calibration pages are independent transients. A
        // calibration started on one instance is not visible to a later instance of the same page
        // unless it is kept in a registered service.
        services.AddTransient<TVStandStandbyPositionPage>();
        services.AddTransient<TVInfoAboutStandbyPage>();
        services.AddTransient<TVMovePage>();
        services.AddTransient<TVMountLeftRightSelectPage>();
        services.AddTransient<TVStandCalibrationPage>();
        services.AddTransient<TVStandCalibrationInfoPage>();
        services.AddTransient<TVStandCalibrationMenuPage>();
        // Because browse subview pages are transient, drilling two levels deep resolves two
        // separate subview instances, each with its own fields. A singleton here would make both
        // levels the same object.
        services.AddTransient<HomeMediaBrowseSubviewPage>();
        services.AddTransient<MultiColorPickerPage>();
        services.AddTransient<RemoveProductReasonPage>();
        services.AddTransient<HomeMediaPage>();
        // Views are registered exactly like pages: by concrete class, with the same lifetime
        // rules. A view resolved from the container is found only when the exact view type is
        // requested.
        services.AddTransient<SpotifyWelcomeView>();
        services.AddTransient<DeezerSignInView>();
        services.AddTransient<DeezerWelcomeView>();
        services.AddTransient<ProductSettingsForStereoPairPage>();
        services.AddTransient<ProductOrientationPage>();
        services.AddTransient<MusicSettingsPage>();
        services.AddTransient<ProductAudioQualityPage>();
        services.AddTransient<OneTouchPage>();
        services.AddTransient<SelectToneTouchPresetPage>();
        // These detail pages are transient, so two DeezerAlbumDetailsPage objects can exist at the
        // same time when the type is resolved twice. A singleton registration could hold only one
        // at a time.
        services.AddTransient<DeezerPlaylistDetailsPage>();
        services.AddTransient<DeezerArtistDetailsPage>();
        services.AddTransient<DeezerAlbumDetailsPage>();
        services.AddTransient<EditorialCollectionPage>();
        services.AddTransient<PlaylistDescriptionPage>();
        services.AddTransient<RenameUserPlaylistPage>();
        services.AddTransient<UserPlaylistMediaApiSeeMorePage>();
        services.AddTransient<TidalMixDetailsPage>();
        services.AddTransient<UserPlaylistMediaApiSearchPage>();
        services.AddTransient<TidalUserPlaylistDetailsPage>();
        services.AddTransient<TidalPlaylistDetailsPage>();
        services.AddTransient<TidalTrackRadioDetailsPage>();
        services.AddTransient<TidalArtistRadioDetailsPage>();
        services.AddTransient<TidalArtistDetailsPage>();
        services.AddTransient<MediaApiSearchPage>();
        services.AddTransient<TidalAlbumDetailsPage>();
        services.AddTransient<TidalAccountPage>();
        services.AddTransient<SelectMusicProvidersPage>();
        services.AddTransient<AddProductSelectNewProductPage>();
        services.AddTransient<CreateUserPlaylistPage>();
        services.AddTransient<MediaMyCollectionSearchPage>();
        services.AddTransient<MediaMyCollectionPlaylistsSeeMorePage>();
        services.AddTransient<TidalWelcomePage>();
        services.AddTransient<DeezerMyCollectionPage>();
        services.AddTransient<TidalMyCollectionPage>();
        services.AddTransient<TidalArtistBioPage>();
        // Sign-in and account pages for Tidal are transient. Anything a page keeps in its own
        // fields ends with that instance, and only registered services carry state from one
        // resolve to the next.
        services.AddTransient<TidalTemporarySignInPage>();
        services.AddTransient<CachedMediaSeeMorePage>();
        services.AddTransient<DeezerEditorialCollectionPage>();
        services.AddTransient<BrandProtectionPage>();
        services.AddTransient<PermissionsOverviewView>();
        services.AddTransient<ProductSupportTextPage>();
        services.AddTransient<ProductSupportCAFactoryResetView>();
        services.AddTransient<ProductTutorialStartPage>();
        services.AddTransient<ProductTutorialPage>();
        services.AddTransient<ProductBetaOptInPage>();
        services.AddTransient<MozartBetaFeedbackPage>();
        services.AddTransient<DeezerSearchPage>();
        services.AddTransient<ProductSupportContentView>();
        services.AddTransient<ProductSupportTablePage>();
        services.AddTransient<EdgeSoundSensitivityPage>();
        services.AddTransient<ProductInfoUwbFeaturesPage>();
        services.AddTransient<ProductSupportVideoPage>();
        services.AddTransient<ProductSupportBluetoothPairingImageContentPage>();
        services.AddTransient<ProductSupportBluetoothPairingVideoContentPage>();
        services.AddTransient<ProductSupportLightIndicatorPage>();
        services.AddTransient<ProductGuidePage>();
        services.AddTransient<ShapeInfoPage>();
        services.AddTransient<ShapeFindDesignPage>();
        services.AddTransient<ShapeDiagnosticsPage>();
        services.AddTransient<ShapeConfirmDesignPage>();
        // Setup-flow pages from here are transient. A loading page resolved again, for example on
        // a retry, is a new object, so nothing left on the previous instance carries over.
        services.AddTransient<ProductSetupLoadingPage>();
        services.AddTransient<ZenithSetProductOnRemoteView>();
        services.AddTransient<SetupCompleteVoiceAssistantPage>();
        services.AddTransient<ChooseAlexaLanguagePage>();
        services.AddTransient<ReadyForGoogleAssistantPage>();
        services.AddTransient<SetupBluetoothPairingPage>();
        services.AddTransient<SyrotecProductHeadphonesAutoOnOffSettingsPage>();
        services.AddTransient<ProductEarbudsAutoOnOffSettingsPage>();
        services.AddTransient<CustomiseHeadsetControlsView>();
        services.AddTransient<SpatialCallsPage>();
        services.AddTransient<DeveloperProductSpatialAudioAdvancedSettingsPage>();
        services.AddTransient<DeveloperSpatialAudioSettingsPage>();
        services.AddTransient<AdvancedHiResAudioView>();
        services.AddTransient<HiResAudioView>();
        services.AddTransient<CallSettingsPage>();
        services.AddTransient<ProductBatteryHealthPage>();
        services.AddTransient<AppNotificationView>();
        services.AddTransient<SwapCaseView>();
        services.AddTransient<SwapEarbudRecommendUpdatePage>();
        services.AddTransient<SwapEarbudPairingPage>();
        services.AddTransient<SwapEarbudLandingPage>();
        services.AddTransient<StereoPairMozartEditPairPage>();
        services.AddTransient<EarbudGesturesPage>();
        services.AddTransient<GestureLockingPage>();
        services.AddTransient<BluetoothManagementForPeripheralsPage>();
        services.AddTransient<CaseSoftwarePage>();
        services.AddTransient<MediaApiSeeMorePage>();
        services.AddTransient<MediaMyCollectionSeeMorePage>();
        services.AddTransient<RadioSearchPage>();
        services.AddTransient<RadioLocalSearchPage>();
        services.AddTransient<RadioBrowseSubviewPage>();
        // If two of these room-compensation pages each took the other in their constructors,
        // resolving either would throw because of the circular dependency. The container cannot
        // build one without first finishing the other.
        services.AddTransient<ListeningPositionRoomCompensationPage>();
        services.AddTransient<ListeningPositionPlaceMicrophonePage>();
        services.AddTransient<ListeningPositionMicrophonePage>();    
        services.AddTransient<TVStandPositionPage>();
        services.AddTransient<TVMountPositionPage>();
        services.AddTransient<ListeningPositionStartSetupPage>();
        services.AddTransient<ListeningPositionRenamePage>();
        services.AddTransient<AutomaticRoleAssignmentRoomCompensationPage>();
        services.AddTransient<ListeningPositionSpeakerLatencyPage>();
        services.AddTransient<ListeningPositionPresetPage>();   
        services.AddTransient<ListeningPositionSpeakersToIncludePage>();
        // PreInAppPairingPage and InAppPairingPage are separate transients. Each resolve of either
        // builds a new object, regardless of how many instances of the other already exist.
        services.AddTransient<ConfirmOwnershipPage>();
        services.AddTransient<InAppPairingPage>();
        services.AddTransient<PreInAppPairingPage>(); 
        services.AddTransient<SetProductFriendlyNamePage>();
        services.AddTransient<ProductSoundSettingsPage>();
        services.AddTransient<CustomiseGesturesPage>();
        services.AddTransient<EdgeDirectionalSoundPage>();
        services.AddTransient<ColorPickerPage>();
        services.AddTransient<DRATEDEXPlacementPage>();
        services.AddTransient<ProductAddOrEditAlarmPage>();
        // A stereo-pair step page that took another step page in its constructor would get a fresh
        // instance of it, not the one already shown. The reason is that every entry in this group
        // is transient.
        services.AddTransient<StereoPairMozartNamingPage>();
        services.AddTransient<StereoPairMozartSelectPrimaryPage>();
        services.AddTransient<StereoPairMozartSelectChannelsPage>();
        services.AddTransient<StereoPairMozartWelcomePage>();
        // Several software-update pages are registered as different types. The container builds
        // exactly the class that is requested, so another update variant would need its own line
        // here to be resolvable.
        services.AddTransient<ZenithSoftwareUpdatePage>();
        services.AddTransient<SetupSoftwareUpdatePage>();
        services.AddTransient<PortableProductCriticalUpdateFTSPage>();
        services.AddTransient<BackgroundSoftwareUpdatePage>();
        services.AddTransient<FromSettingSoftwareUpdatePage>();
        services.AddTransient<RoomCompensationSpeakerPlacementPage>();
        services.AddTransient<RoomCompensationPage>();
        services.AddTransient<SpeakerConnectionSelectionPage>();
        services.AddTransient<SpeakerConnectionWelcomePage>();
        services.AddTransient<ProductSettingsCAWebView>();
        services.AddTransient<MenuCallUsPage>();
        services.AddTransient<MenuFaqAndGuidesPage>();
        services.AddTransient<PushMarketingPermissionsPage>();
        services.AddTransient<ExtendedWarrantyPage>();
        services.AddTransient<ProductAddedPage>();
        services.AddTransient<MenuSendUsAMessageThankYouPage>();
        services.AddTransient<MenuSendUsAMessagePage>();
        services.AddTransient<MenuSupportPage>();
        services.AddTransient<LightsPage>();
        services.AddTransient<PowerPage>();
        services.AddTransient<EditListeningModeAdvancedPage>();
        services.AddTransient<EditListeningModePage>();
        // CreateListeningModeLegacyPage and CreateListeningModePage are both registered, so either
        // can be resolved. The type the caller asks for decides which constructor runs.
        services.AddTransient<CreateListeningModeLegacyPage>();
        services.AddTransient<CreateListeningModePage>();
        services.AddTransient<ProductSetupUnreleasedPage>();
        services.AddTransient<WifiCredentialsPage>();
        services.AddTransient<ProductSetupErrorPage>();
        services.AddTransient<AddProductSelectProductPage>();
        services.AddTransient<SetupCompleteGoogleHomePage>();
        // ProductRenamingView is transient, while the product-control pages below are singletons.
        // If one of those singletons took this view in its constructor, that single view instance
        // would be kept for the app lifetime.
        services.AddTransient<ProductRenamingView>();
        // The tablet and phone product-control pages are both singletons. Each keeps its own
        // instance, so state held on one layout is not seen by the other.
        services.AddSingleton<ProductControlTabletPage>();
        // Shared instance: returning to product control reuses the existing page rather than
        // rebuilding its controls.
        services.AddSingleton<ProductControlPage>();
        services.AddTransient<SoftwareUpdateEarlierReleasesPage>();
        services.AddTransient<CheckSoftwarePage>();
        services.AddTransient<ProductEnvironmentView>();
        services.AddTransient<ProductDranolorLatencyView>();
        services.AddTransient<PairRemotePage>();
        services.AddTransient<AddRemoteControlPage>();
        services.AddTransient<RemoteControlsListPage>();
        services.AddTransient<RemoteControlPairingPage>();
        // The three about views are distinct types. Resolving CaProductAboutView never yields a
        // MozartProductAboutView or a PortableProductAboutView.
        services.AddTransient<PortableProductAboutView>();
        services.AddTransient<CaProductAboutView>();
        services.AddTransient<MozartProductAboutView>();
        services.AddTransient<ProductInfoCastWebPage>();
        services.AddTransient<ProductInfoChromecastPage>();

        services.AddTransient<GoogleChromecast2Page>();
        services.AddTransient<ProductSupportSpotifyView>();
        services.AddTransient<MenuContactInformationPage>();
        services.AddTransient<ProductSettingsView>();
        services.AddTransient<DisableSoftwareUpdatePage>();
        services.AddTransient<ABTogglesPage>();
        services.AddTransient<MenuAboutPage>();

        // The source pages are transient. Rearranging sources on one SourceRearrangePage instance
        // leaves no trace on the next instance, unless the change was stored through a registered
        // service.
        services.AddTransient<SourceStandbyPage>();
        services.AddTransient<SourceRearrangePage>();
        services.AddTransient<SourceBehaviourPage>();
        services.AddTransient<SourcesPage>();
            
        // The troubleshoot pages share no instance with one another. A reset page and a send-logs
        // page resolved during one visit are two unrelated objects.
        services.AddTransient<ProductTroubleshootSendLogsPage>();
        services.AddTransient<ProductTroubleshootResetPage>();
        services.AddTransient<ProductTroubleshootPage>();
        services.AddTransient<MenuAccountPasswordPage>();
        services.AddTransient<MenuAccountEmailPage>();
        services.AddTransient<MenuAccountAddressPage>();
        services.AddTransient<MenuAccountDeletePage>();
        services.AddTransient<MenuAccountPage>();

        // Same rule as above: with two transient entries for one type, a single resolve uses the
        // last one, and resolving IEnumerable of this type yields two instances.
        services.AddTransient<MenuWallMountModeView>();
        services.AddTransient<MenuWallMountModeView>();

        // These menu pages and views follow the same transient rule. Each resolve runs the
        // constructor again, and it resolves that constructor's transient dependencies anew.
        services.AddTransient<BluetoothPairingsPage>();
        services.AddTransient<MenuSettingsView>();
        services.AddTransient<MenuPushNotificationsView>();
        services.AddTransient<MenuProductsPage>();
        services.AddTransient<MenuIntegrationsView>();
        services.AddTransient<MenuDranoLorView>();
            
        // The entries from here to the archetype examples back the design-system and developer
        // screens. They are transient, so each opening shows a freshly constructed sample.
        services.AddTransient<PlayerProgressViewTypes>();
        services.AddTransient<FormsTextsView>();
        services.AddTransient<FormsTabViewsView>();
        services.AddTransient<FormsSnackbarsView>();
        services.AddTransient<FormsSlidersView>();
        services.AddTransient<FormsLoadingSpinnersView>();
        services.AddTransient<FormsListItemsView>();
        services.AddTransient<FormsLabelsView>();
        services.AddTransient<FormsGridsView>();
        services.AddTransient<FormsFormFieldsView>();
        services.AddTransient<FormsControlsView>();
        services.AddTransient<FormsCardsView>();
        services.AddTransient<FormsButtonsView>();
        services.AddTransient<FormsButtonContainersView>();
        services.AddTransient<FormsArchetypesView>();
        // The animation overview and example pages are transient as well. An animation left
        // running on one instance does not continue on the instance built by the next resolve.
        services.AddTransient<FormsAnimationsOverviewPage>();            
        services.AddTransient<ExamplePageAnimationsPage>();
        services.AddTransient<ExamplePageFormsSheetsPage>();
        services.AddTransient<ExamplePageFormsNotificationsPage>();
            
        // Developer and diagnostic pages are transient. Any connection or session they open
        // belongs to that page instance alone.
        services.AddTransient<MenuDeveloperView>();
        services.AddTransient<MediaComponentsPage>();
        services.AddTransient<ProductListForAssetsView>();
        services.AddTransient<ProductAssetsView>();
        services.AddTransient<ProductAssetColorListView>();
        services.AddTransient<RalvinexDesignSystemView>();
        services.AddTransient<RalvinexDesignLottiesView>();
        services.AddTransient<RalvinexDesignImagesPage>();
        services.AddTransient<RalvinexDesignColorsView>();
            
        // The UWB and Syrotec diagnostic pages are built per resolve. Two resolves in a row give
        // two pages, each constructing its own transient dependencies.
        services.AddTransient<UwbDiagnosticsPage>();
        services.AddTransient<ProductPatchUpdateView>();
        services.AddTransient<SyrotecDiagnosticsPage>();
        services.AddTransient<DeveloperSyrotecAnalyticsPage>();
        services.AddTransient<DeveloperSyrotecCaseSecureConnectionPage>();
        services.AddTransient<DeveloperBleProductInvestigatorPage>();
        services.AddTransient<DeveloperBleDiscoveryPage>();
        services.AddTransient<DeveloperSyrotecCaseUpdatePage>();
        services.AddTransient<DeveloperProductSettingsPage>();
        services.AddTransient<DeveloperMfiCertificationPage>();
        services.AddTransient<DeveloperAdvancedSoundOptionsPage>();

        // MenuPage and WelcomePage are transient even though they are main entry screens. Every
        // request for them builds a new object, unlike the singleton pages in this method.
        services.AddTransient<MenuPage>();
        services.AddTransient<WelcomePage>();
        services.AddTransient<CreateAccountPage>();
        services.AddTransient<TidalSearchPage>();
            
        // The player views are singletons, so playback UI state is kept across navigation. The
        // phone and tablet layouts each hold a separate instance.
        services.AddSingleton<PlayerView>();
        // The first resolve of PlayerTabletView constructs it, and the container creates it only
        // once even if several callers ask at the same moment. Later resolves return that object,
        // and it lives until the root provider is disposed.
        services.AddSingleton<PlayerTabletView>();
        services.AddTransient<SeeMoreExtendedSupportPage>();
        services.AddTransient<AcceptTermsPage>();
        // SignInPage and AcceptTermsPage are transient. Input held in a page's fields does not
        // survive on that page object once it is discarded and the type is resolved again.
        services.AddTransient<SignInPage>();
    
        //Example pages for archetypes
        services.AddTransient<ImageContentArchetypeExample>();
        // Each archetype example type needs its own line. Registering ContentArchetypeExample does
        // not make the image, video or text variants resolvable, even if they derive from it.
        services.AddTransient<VideoContentArchetypeExample>();
        services.AddTransient<TextContentArchetypeExample>();
        services.AddTransient<ListArchetypeExample>();
        services.AddTransient<FixedArchetypeExample>();
        services.AddTransient<ContentArchetypeExample>();
        
        // Returning the same collection lets the startup code keep chaining further registrations.
        return services;
    }
}
