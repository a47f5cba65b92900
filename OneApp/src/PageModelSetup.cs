/*
 * Registers the app's page models and view models with the
 * Microsoft.Extensions.DependencyInjection container so that they can later be resolved by their
 * concrete type. One extension method adds every type in a single fluent chain. Most types are
 * transient, so each resolution builds a fresh instance with its constructor dependencies. Four
 * types are singletons and keep one shared instance, and its state, for the container's lifetime.
 * The calls only record descriptors and must run before the service provider is built. Each type's
 * own dependencies are looked up only when that type is first resolved.
 */
using Microsoft.Extensions.DependencyInjection;
using OneApp.PageModels;
using OneApp.PageModels.Features.Homes;
using OneApp.PageModels.Features.Permissions;
using OneApp.PageModels.Features.Products.InfoDetails;
using OneApp.PageModels.Features.Products.Selector;
using OneApp.PageModels.Features.Products.Settings;
using OneApp.PageModels.Features.Products.Settings.Swap.CaseSwap;
using OneApp.PageModels.Features.Products.Settings.Swap.EarbudSwap;
using OneApp.PageModels.Features.Products.Software;
using OneApp.PageModels.Features.ProductSetup.Alexa;
using OneApp.PageModels.Features.ProductSetup.Bluetooth;
using OneApp.PageModels.Features.ProductSetup.JalnoroEdge;
using OneApp.PageModels.Features.ProductSetup.Common;
using OneApp.PageModels.Features.ProductSetup.Generic;
using OneApp.PageModels.Features.ProductSetup.GoogleCast;
using OneApp.PageModels.Features.ProductSetup.Google;
using OneApp.PageModels.Features.ProductSetup.Remote;
using OneApp.PageModels.Features.ProductSetup.SingleOwner;
using OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;
using OneApp.PageModels.Features.ProductSetup.SpeakerConnection;
using OneApp.PageModels.Features.ProductSetup.StereoPair;
using OneApp.PageModels.Features.ProductSetup.Support;
using OneApp.PageModels.Features.ProductSetup.Tutorial;
using OneApp.PageModels.Features.ProductSetup.Wifi;
using OneApp.PageModels.Menu.Account;
using OneApp.PageModels.Menu.Developer;
using OneApp.PageModels.Menu.Developer.ABToggles;
using OneApp.PageModels.Menu.Developer.Certification;
using OneApp.PageModels.Menu.Developer.Discovery;
using OneApp.PageModels.Menu.Developer.Playground;
using OneApp.PageModels.Menu.Settings;
using OneApp.PageModels.Products.Settings.CustomiseGestures;
using OneApp.PageModels.Products.Settings.Developer;
using OneApp.PageModels.ChinaSpecific;
using OneApp.PageModels.ConnectedSpeakers;
using OneApp.PageModels.TV;
using OneApp.PageModels.Products.Settings.UsbConnectedSpeaker;
using OneApp.PageModels.TVStand;
using OneApp.PageModels.VoiceLanguage;
using OneApp.PageModels.ProductControl.Alarms;
using OneApp.PageModels.ProductControl.BluetoothManagement;
using OneApp.PageModels.ProductControl.GestureCustomisation;
using OneApp.PageModels.ProductControl.Xbox;
using OneApp.PageModels.ProductSetup.Generic;
using OneApp.PageModels.ProductSetup.Sound;
using OneApp.PageModels.Products;
using OneApp.PageModels.Products.Guides;
using OneApp.PageModels.Products.Internal;
using OneApp.PageModels.Products.PUC;
using OneApp.PageModels.Products.Settings;
using OneApp.PageModels.Products.Settings.JalnoRoShape;
using OneApp.PageModels.Products.Settings.DualMode;
using OneApp.PageModels.Products.Settings.Google;
using OneApp.PageModels.Products.Settings.Light;
using OneApp.PageModels.Products.Settings.ListeningPosition;
using OneApp.PageModels.Products.Settings.ListeningPosition.Edit;
using OneApp.PageModels.Products.Settings.Remote;
using OneApp.PageModels.Products.Settings.Sources;
using OneApp.PageModels.Products.Settings.TVStand;
using OneApp.PageModels.Products.Support;
using OneApp.PageModels.Media;
using OneApp.PageModels.Media.Deezer;
using OneApp.PageModels.Radio;
using OneApp.PageModels.ProductControl;
using OneApp.PageModels.ProductControl.ListeningModes;
using OneApp.PageModels.ProductControl.SoundControl;
using OneApp.PageModels.Auth;
using OneApp.PageModels.Menu;
using OneApp.PageModels.Menu.About;
using OneApp.PageModels.Menu.Support;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;
using OneApp.PageModels.Menu.Developer.Products.Syrotec;
using OneApp.PageModels.Menu.Developer.UwbDiagnostics;
using OneApp.PageModels.Warranty;
using OneApp.PageModels.ZaldeLio;
using OneApp.PageModels.BrandProtection;
using OneApp.PageModels.Features.Products.InfoDetails.SoundBar;
using OneApp.PageModels.Features.Products.InfoDetails.ProductAboutViewModels;
using OneApp.PageModels.Features.ProductSetup.Hardware;
using OneApp.PageModels.Features.ProductSetup.Sound;
using OneApp.PageModels.Notifications;
using OneApp.PageModels.Modular;
using OneApp.PageModels.Music;
using OneApp.PageModels.Music.Deezer;
using OneApp.PageModels.Music.HomeMedia;
using OneApp.PageModels.Music.Spotify;
using OneApp.PageModels.Music.Tidal;
using OneApp.PageModels.Player;
using OneApp.ViewModels.Media.Deezer;
using OneApp.ViewModels.ProductControl.HeadsetControls;
using OneApp.ViewModels.ProductControl.HeadsetControls.AutomaticOnOff;
using OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI;
using OneApp.ViewModels.ProductControl.SoundControl;
using OneApp.ViewModels.ProductControl.SoundControl.AdvancedSound;
using OneApp.Layouts.Archetypes.ExamplesViewModels;
using OneApp.Layouts.Archetypes.Base;

namespace OneApp
{
    /// <summary>
    /// The class is static and top-level, which C# requires for it to declare extension methods. It
    /// has no access modifier, so it is internal, and only code in this assembly can call
    /// SetupPageModels. It holds no state, so calling it only changes the collection passed in.
    /// </summary>
    static class PageModelSetup
    {
        /// <summary>
        /// Extension method on IServiceCollection, called as services.SetupPageModels() during
        /// startup. It adds descriptors to the given collection and returns the same collection, so
        /// it can sit in a larger chain of setup calls. It has no effect on a provider already
        /// built from this collection, because a built provider does not see later additions.
        /// Running it twice adds every descriptor twice. Single-service resolution still returns
        /// one instance, but resolving IEnumerable of a type returns one instance per registration.
        /// </summary>
        public static IServiceCollection SetupPageModels(this IServiceCollection services)
        {
            services.AddTransient<HomesCreatePageModel>()
            .AddTransient<MenuAccountSelectStorePageModel>()
            .AddTransient<IxnerenMainPageModel>()
            .AddTransient<HomesCreatePageModel>()
            .AddTransient<LightSettingsPageModel>()
            .AddTransient<LogViewerPageModel>()
            .AddTransient<ListeningPositionListPageModel>()
            .AddTransient<ListeningPositionEditRoleInfoPageModel>()
            .AddTransient<ListeningPositionEditDistanceInfoPageModel>()
            .AddTransient<ListeningPositionEditLevelInfoPageModel>()
            .AddTransient<ListeningPositionEditRedirectionLevelPageModel>()
            .AddTransient<ListeningPositionEditBassManagementPageModel>()
            .AddTransient<ListeningPositionRoomCompensationOnlyPageModel>()
            .AddTransient<ListeningPositionEditLevelPageModel>()
            .AddTransient<ListeningPositionEditDistancePageModel>()
            .AddTransient<ListeningPositionEditRolePageModel>()
            .AddTransient<ListeningPositionSingleEditPageModel>()
            .AddTransient<ListeningPositionEditPageModel>()
            .AddTransient<PlayerOutsideAppViewModel>()
            .AddTransient<USBSpeakerSetupPageModel>()
            .AddTransient<SyrotecCustomisableUIPageViewModel>()
            .AddTransient<PortableAudioGVATogglePageViewModel>()
            .AddTransient<ProductControlsGuidePageModel>()
            .AddTransient<SpatialAudioInfoPageModel>()
            .AddTransient<RadioSortingPageModel>()
            .AddTransient<ForcedProductControlPageViewModel>()
            .AddTransient<ResetPasswordPageModel>()
            .AddTransient<EditListeningModeZaldeLioPageModel>()
            .AddTransient<MenuAccountControlFinalizationPageModel>()
            .AddTransient<MenuAccountControlFinalizationAddProductPageModel>()
            .AddTransient<MenuAccessCodePageModel>()
            .AddTransient<MenuTakeControlPageModel>()
            .AddTransient<MenuGiveControlPageModel>()
            .AddTransient<MenuAccessControlPageModel>()
            .AddTransient<AcceptTermsAndConditionsForChinaPageModel>()
            .AddTransient<WarrantyRequestPageModel>()
            .AddTransient<WarrantyRequestListPageModel>()
            .AddTransient<MenuProactiveServicePageModel>()
            .AddTransient<ProductSupportedSpeakersViewModel>()
            .AddTransient<IxnerenActivatePageModel>()
            .AddTransient<FakeConnectedSpeakersPageViewModel>()
            .AddTransient<UploadFilePageModel>()
            .AddTransient<BeamGroupControlViewModel>()
            .AddTransient<GoogleChromecast2HelpImprovePageModel>()
            .AddTransient<GoogleChromecast2TermsAndPrivacyPageModel>()
            .AddTransient<XboxPairingPageModel>()
            .AddTransient<VoiceLanguageSelectionPageViewModel>()
            .AddTransient<LanguageUpdateSoftwarePageViewModel>()
            .AddTransient<ConfigureVoicePromptPageViewModel>()
            .AddTransient<ProductInfoIntegrationsPageModel>()
            .AddTransient<ShowChinesePrivacyPolicyOrTermsAndConditionsPageModel>()
            .AddTransient<DualModePageModel>()
            .AddTransient<SwapCaseLandingPageModel>()
            .AddTransient<PushNotificationPermissionDetailsPageViewModel>()
            .AddTransient<MaintenancePageModel>()
            .AddTransient<ProductMozartSourceEditPageModel>()
            .AddTransient<ProductDRATEDEXSourceEditPageModel>()
            .AddTransient<PUCStandbyOptionPageModel>()
            .AddTransient<PUCInputListPageModel>()
            .AddTransient<PUCDeviceListPageModel>()
            .AddTransient<PUCTutorialCablePageModel>()
            .AddTransient<PUCAddDevicePageModel>()
            .AddTransient<PUCIntroPageModel>()
            .AddTransient<SeeMoreMarketingPermissionsPageModel>()
            .AddTransient<AcceptUpdatedTermsPageModel>()
            .AddTransient<EditProjectorModePageModel>()
            .AddTransient<ThirdPartyDevicePageModel>()
            .AddTransient<ConnectToHotspotPageModel>()
            .AddTransient<ProductFeedbackPageModel>()
            .AddTransient<MenuRemoteSupportPageModel>()
            .AddTransient<InAppRemotePageModel>()
            .AddTransient<NotImplementedYetPageModel>()
            .AddTransient<StereoPairingDiagnosticsPageModel>()
            .AddTransient<EqualizerPageModel>()
            .AddTransient<DRATEDEXSignalInfoPageModel>()
            .AddTransient<MozartSignalInfoPageModel>()
            .AddTransient<ExternalAppsPageModel>()
            .AddTransient<GoogleHomeCompletedPageModel>()
            .AddTransient<GoogleCastPageModel>()
            .AddTransient<GoogleCastLearnPageModel>()
            .AddTransient<GoogleCastEnabledAppsPageModel>()
            .AddTransient<LockScreenControlsPageModel>()
            .AddTransient<ModularSetupPageModel>()
            .AddTransient<RestartTvPageModel>()
            .AddTransient<EnsureTvSetupPageModel>()
            .AddTransient<InitialTvScreenSetupPageModel>()
            .AddTransient<InstallTvAppPageModel>()
            .AddTransient<PowerLinkSpeakersPageModel>()
            .AddTransient<PowerLinkSpeakerRolePageModel>()
            .AddTransient<ThirdPartySpeakersPageModel>()
            .AddTransient<WisaSearchPageModel>()
            .AddTransient<DigitalPowerlinkConnectPageModel>()
            .AddTransient<ConnectedSpeakersWelcomePageModel>()
            .AddTransient<ConnectedSpeakersOverviewPageModel>()
            .AddTransient<NotificationDetailPageModel>()
           .AddTransient<NotificationCenterPageModel>()
            .AddTransient<TVStandStandbyPositionPageModel>()
            .AddTransient<TVInfoAboutStandbyPageModel>()
            .AddTransient<TVMovePageModel>()
            .AddTransient<TVMountLeftRightSelectPageModel>()
            .AddTransient<TVStandCalibrationPageModel>()
            .AddTransient<TVStandCalibrationInfoPageModel>()
            .AddTransient<TVStandCalibrationMenuPageModel>()
            .AddTransient<HomeMediaDetailsPageModel>()
            .AddTransient<MultiColorPickerPageModel>()
            .AddTransient<RemoveProductReasonPageModel>()
            .AddTransient<HomeMediaViewModel>()
            .AddTransient<SpotifyWelcomeViewModel>()
            .AddTransient<DeezerSignInViewModel>()
            .AddTransient<DeezerWelcomeViewModel>()
            .AddTransient<ProductSettingsForStereoPairPageViewModel>()
            .AddTransient<ProductOrientationPageModel>()
            .AddTransient<HomesEditPageModel>()
           .AddTransient<HomesPageModel>()
            .AddTransient<MusicSettingsPageViewModel>()
            .AddTransient<ProductAudioQualityPageModel>()
            .AddTransient<OneTouchPageModel>()
            .AddTransient<SelectToneTouchPresetPageModel>()
            .AddTransient<MediaMyCollectionSeeMorePageViewModel>()
            .AddTransient<DeezerPlaylistDetailsPageViewModel>()
            .AddTransient<DeezerArtistDetailsPageViewModel>()
            .AddTransient<DeezerAlbumDetailsPageViewModel>()
            .AddTransient<EditorialCollectionPageViewModel>()
            .AddTransient<PlaylistDescriptionPageViewModel>()
            .AddTransient<RenameUserPlaylistPageViewModel>()
            .AddTransient<AddTrackToUserPlaylistMediaApiSeeMorePageViewModel>()
            .AddTransient<TidalMixDetailsPageViewModel>()
            .AddTransient<UserPlaylistMediaApiSearchPageViewModel>()
            .AddTransient<TidalUserPlaylistDetailsPageViewModel>()
            .AddTransient<TidalPlaylistDetailsPageViewModel>()
            .AddTransient<TidalTrackRadioDetailsPageViewModel>()
            .AddTransient<TidalArtistRadioDetailsPageViewModel>()
            .AddTransient<TidalArtistDetailsPageViewModel>()
            .AddTransient<MediaApiSearchPageViewModel>()
            .AddTransient<TidalAlbumDetailsPageViewModel>()
            .AddTransient<TidalAccountPageViewModel>()
            .AddTransient<SelectMusicProvidersPageViewModel>()
            .AddTransient<CreateUserPlaylistPageViewModel>()
            .AddTransient<MediaMyCollectionSearchPageViewModel>()
            .AddTransient<MediaMyCollectionPlaylistsSeeMorePageViewModel>()
            .AddTransient<TidalWelcomePageViewModel>()
            .AddTransient<DeezerMyCollectionPageViewModel>()
            .AddTransient<TidalMyCollectionPageViewModel>()
            .AddTransient<TidalArtistBioPageViewModel>()
            .AddTransient<TidalTemporarySignInPageViewModel>()
            .AddTransient<BrandProtectionPageModel>()
            .AddTransient<PermissionsOverviewViewModel>()
            .AddTransient<ProductSupportCaFactoryResetPageModel>()
            .AddTransient<ProductTutorialViewModel>()
            .AddTransient<ProductTutorialStartViewModel>()
            .AddTransient<ProductBetaOptInPageModel>()
            .AddTransient<MozartBetaFeedbackPageModel>()
            .AddTransient<ProductSupportContentPageModel>()
            .AddTransient<ProductSupportImagePageModel>()
            .AddTransient<ProductSupportBluetoothPairingImagePageModel>()
            .AddTransient<ProductSupportBluetoothPairingVideoPageModel>()
            .AddTransient<EdgeSoundSensitivityPageModel>()
            .AddTransient<ProductInfoUwbFeaturesViewModel>()
           .AddTransient<ProductSupportTablePageModel>()
            .AddTransient<CachedMediaSeeMorePageModel>()
            .AddTransient<DeezerEditorialCollectionPageModel>()
            .AddTransient<ProductSupportVideoPageModel>()
            .AddTransient<ProductSupportBluetoothPairingContentPageModel>()
            .AddTransient<ProductSupportLightIndicatorPageModel>()
            .AddTransient<ProductGuidePageModel>()
            .AddTransient<ProductSetupLoadingViewModel>()
            .AddTransient<ShapeInfoPageModel>()
            .AddTransient<ShapeFindDesignPageModel>()
           .AddTransient<ShapeDiagnosticsPageModel>()
            .AddTransient<ShapeConfirmDesignPageModel>()
            .AddTransient<ZenithSetProductOnRemoteViewModel>()
            .AddTransient<ExtendedWarrantyViewModel>()
            .AddTransient<ChooseAlexaLanguageViewModel>()
            .AddTransient<SetupCompleteVoiceAssistantViewModel>()
            .AddTransient<ReadyForGoogleAssistantViewModel>()
            .AddTransient<SetupBluetoothPairingViewModel>()
            .AddTransient<SyrotecProductHeadphonesAutoOnOffSettingsPageViewModel>()
            .AddTransient<ProductEarbudsAutoOnOffSettingsPageViewModel>()
            .AddTransient<CustomiseHeadsetControlsViewModel>()
            .AddTransient<SpatialCallsPageViewModel>()
            .AddTransient<DeveloperProductSpatialAudioAdvancedSettingsPageViewModel>()
            .AddTransient<DeveloperSpatialAudioSettingsViewModel>()
            .AddTransient<AdvancedHiResAudioViewModel>()
            .AddTransient<HiResAudioViewModel>()
            .AddTransient<CallSettingsPageViewModel>()
            .AddTransient<ProductBatteryHealthPageViewModel>()
            .AddTransient<SwapCaseViewModel>()
            .AddTransient<SwapEarbudRecommendUpdatePageViewModel>()
            .AddTransient<SwapEarbudPairingPageViewModel>()
           .AddTransient<SwapEarbudLandingPageViewModel>()
            .AddTransient<EarbudGesturesPageViewModel>()
            .AddTransient<GestureLockingViewModel>()
            .AddTransient<BluetoothManagementForPeripheralsViewModel>()
            .AddTransient<CaseSoftwareViewModel>()
            .AddTransient<DeezerSearchPageModel>()
            .AddTransient<MediaApiSeeMorePageModel>()
            .AddTransient<MediaMyCollectionSeeMorePageModel>()
            .AddTransient<RadioSearchPageModel>()
            .AddTransient<RadioLocalSearchPageModel>()
            .AddTransient<RadioBrowseSubviewPageModel>()
          .AddSingleton<RadioPageModel>()
          .AddTransient<ListeningPositionRoomCompensationPageModel>()
            .AddTransient<ListeningPositionPlaceMicrophonePageModel>()
            .AddTransient<ListeningPositionMicrophonePageModel>()
            .AddTransient<TVStandPositionPageModel>()
            .AddTransient<TVMountPositionPageModel>()
            .AddTransient<ListeningPositionRenamePageModel>()
            .AddTransient<AutomaticRoleAssignmentRoomCompensationPageModel>()
            .AddTransient<ListeningPositionSpeakerLatencyPageModel>()
            .AddTransient<ListeningPositionPresetPageModel>()
            .AddTransient<ListeningPositionSpeakersToIncludePageModel>()
            .AddTransient<ListeningPositionStartSetupPageModel>()
            .AddTransient<ConfirmOwnershipPageViewModel>()
            .AddTransient<InAppPairingViewModel>()
            .AddTransient<PreInAppPairingViewModel>()
            .AddTransient<SetProductFriendlyNameViewModel>()
            .AddTransient<ProductSoundSettingsPageModel>()
            .AddTransient<EdgeDirectionalSoundViewModel>()
            .AddTransient<DRATEDEXPlacementViewModel>()
            .AddTransient<StereoPairMozartNamingViewModel>()
            .AddTransient<ProductAddOrEditAlarmPageModel>()
            .AddTransient<StereoPairMozartSelectPrimaryViewModel>()
            .AddTransient<StereoPairMozartSelectChannelsViewModel>()
            .AddTransient<StereoPairMozartWelcomeViewModel>()
            .AddTransient<RoomCompensationSpeakerPositionViewModel>()
            .AddTransient<RoomCompensationViewModel>()
            .AddTransient<SpeakerConnectionSelectionViewModel>()
            .AddTransient<SpeakerConnectionWelcomeViewModel>()
            .AddTransient<ZenithSoftwareUpdatePageViewModel>()
            .AddTransient<SetupSoftwareUpdatePageViewModel>()
            .AddTransient<PreUpdateWarningViewModel>()
            .AddTransient<PortableProductCriticalUpdateFTSViewModel>()
            .AddTransient<FromSettingsSoftwareUpdatePageViewModel>()
            .AddTransient<CaseUpdateWarningViewModel>()
            .AddTransient<BothSidesMustBeTurnedOnViewModel>()
            .AddTransient<BackgroundSoftwareUpdateViewModel>()
            .AddTransient<MenuCallUsPageModel>()
            .AddTransient<MenuFaqAndGuidesPageModel>()
            .AddTransient<PushMarketingPermissionsViewModel>()
            .AddTransient<ProductAddedViewModel>()
            .AddTransient<MenuSendUsAMessageThankYouPageModel>()
            .AddTransient<MenuSendUsAMessagePageModel>()
            .AddTransient<MenuSupportPageModel>()
            .AddTransient<ColorPickerPageModel>()
            .AddTransient<LightsViewModel>()
            .AddTransient<PowerViewModel>()
            .AddTransient<EditListeningModeAdvancedPageModel>()
            .AddTransient<EditListeningModePageModel>()
            .AddTransient<CreateListeningModeLegacyPageModel>()
            .AddTransient<CreateListeningModePageModel>()
            .AddTransient<ProductSetupUnreleasedViewModel>()
            .AddTransient<WifiCredentialsViewModel>()
            .AddTransient<ProductControlPageModel>()
            .AddTransient<EarlierReleasesPageModel>()
            .AddTransient<CheckSoftwarePageModel>()
            .AddTransient<ProductSetupErrorViewModel>()
           .AddTransient<AddProductSelectProductViewModel>()
           .AddTransient<SetupCompleteGoogleHomeViewModel>()
            .AddTransient<ProductDranolorLatencyViewModel>()
           .AddTransient<ProductControlPageModel>()
            .AddTransient<PortableProductAboutViewModel>()
           .AddTransient<MozartProductAboutViewModel>()
            .AddTransient<CaProductAboutViewModel>()
            .AddTransient<ProductInfoCastWebViewModel>()
           .AddTransient<PairRemotePageModel>()
            .AddTransient<AddRemoteControlPageModel>()
            .AddTransient<RemoteControlsListPageModel>()
            .AddTransient<RemoteControlPairingPageModel>()
            .AddTransient<ProductInfoCastViewModel>()
            .AddTransient<GoogleChromecast2PageModel>()
            .AddTransient<ProductRenamingViewModel>()
            .AddSingleton<ProductSupportSpotifyPageModel>()
            .AddTransient<BluetoothPairingsPageModel>()
            .AddTransient<MenuContactInformationPageModel>()
            .AddTransient<StereoPairMozartEditPairViewModel>()
            .AddTransient<ProductEnvironmentViewModel>()
            .AddTransient<MenuAccountPasswordViewModel>()
            .AddTransient<MenuAccountEmailViewModel>()
            .AddTransient<MenuAccountAddressViewModel>()
            .AddTransient<MenuAccountDeleteViewModel>()
            .AddTransient<MenuAccountPageModel>()
            .AddTransient<MenuAboutPageModel>()
            .AddTransient<SourceStandbyPageModel>()
            .AddTransient<SourceRearrangePageModel>()
            .AddTransient<SourceBehaviourPageModel>()
            .AddTransient<SourcesPageModel>()
            .AddTransient<ProductSettingsViewModel>()
            .AddTransient<MenuWallMountModeViewModel>()
            .AddTransient<MenuSettingsViewModel>()
            .AddTransient<MenuPushNotificationsViewModel>()
            .AddTransient<MenuProductsViewModel>()
            .AddTransient<MenuIntegrationsViewModel>()
            .AddTransient<MenuDranoLorViewModel>()
            .AddTransient<IntegrationItemViewModel>()
            .AddTransient<DisableSoftwareUpdatePageModel>()
            .AddTransient<ABTogglesPageViewModel>()
            .AddTransient<PlayerProgressExamplesPageViewModel>()
            .AddTransient<FormsTextsViewModel>()
            .AddTransient<FormsTabViewsViewModel>()
            .AddTransient<FormsSnackbarsViewModel>()
            .AddTransient<FormsSlidersViewModel>()
            .AddTransient<FormsLoadingSpinnerViewModel>()
            .AddTransient<FormsListItemsViewModel>()
            .AddTransient<FormsLabelsViewModel>()
            .AddTransient<FormsGridsViewModel>()
            .AddTransient<FormsFormFieldsViewModel>()
            .AddTransient<ProductTroubleshootSendLogsPageModel>()
            .AddTransient<ProductTroubleshootResetPageModel>()
            .AddTransient<ProductTroubleshootPageModel>()
            .AddTransient<FormsControlsViewModel>()
            .AddTransient<FormsCardsViewModel>()
            .AddTransient<CustomiseGesturesViewModel>()
            .AddTransient<FormsButtonsViewModel>()
            .AddTransient<ProductSettingsCAWebViewModel>()
            .AddTransient<FormsButtonContainersViewModel>()
            .AddTransient<FormsArchetypesViewModel>()
            .AddTransient<FormsAnimationOverviewPageViewModel>()
            .AddTransient<ExamplePageFormsSheetsPageViewModel>()
            .AddTransient<ExamplePageFormsNotificationsPageViewModel>()
           .AddTransient<MenuDeveloperViewModel>()
            .AddTransient<MediaComponentsPageViewModel>()
            .AddTransient<ProductListForAssetsViewModel>()
            .AddTransient<ProductAssetsViewModel>()
            .AddTransient<ProductAssetColorListViewModel>()
            .AddTransient<AddProductSelectNewProductViewModel>()
            .AddTransient<RalvinexDesignSystemViewModel>()
            .AddTransient<RalvinexDesignLottiesViewModel>()
            .AddTransient<RalvinexDesignImagesViewModel>()
            .AddTransient<RalvinexDesignColorsViewModel>()
            .AddTransient<MenuModel>()
            .AddTransient<CreateAccountPageModel>()
            .AddTransient<TidalSearchPageViewModel>()
          .AddSingleton<MusicPageViewModel>()
          .AddSingleton<PlayerViewModel>()
            .AddTransient<SeeMoreExtendedSupportPageModel>()
            .AddTransient<AcceptTermsPageModel>()
            .AddTransient<PageModels.Auth.SignInPageModel>()
            .AddTransient<WelcomePageModel>()
            .AddTransient<ExamplePageAnimationsPageModel>()
            .AddTransient<UwbDiagnosticsPageModel>()
            .AddTransient<ProductPatchUpdateViewModel>()
            .AddTransient<SyrotecDiagnosticsPageViewModel>()
            .AddTransient<DeveloperSyrotecAnalyticsPageViewModel>()
            .AddTransient<DeveloperSyrotecCaseSecureConnectionPageModel>()
            .AddTransient<DeveloperBleProductInvestigatorPageViewModel>()
            .AddTransient<DeveloperMfiCertificationPageViewModel>()
            .AddTransient<DeveloperBleDiscoveryPageViewModel>()
            .AddTransient<DeveloperSyrotecCaseUpdatePageViewModel>()
            .AddTransient<DeveloperProductSettingsPageViewModel>()
            .AddTransient<DeveloperAdvancedSoundOptionsPageViewModel>()
            .AddTransient<VideoContentArchetypeExampleViewModel>()
            .AddTransient<ImageTextArchetypeExampleViewModel>()
            .AddTransient<ImageContentArchetypeExampleViewModel>()
            .AddTransient<ListArchetypeExampleViewModel>()
            .AddTransient<FixedArchetypeExampleViewModel>()
            .AddTransient<ContentArchetypeViewModel>()
            .AddTransient<ContentArchetypeExampleViewModel>();

            // Returning the collection that was passed in, not a new one, lets the caller keep
            // chaining setup calls on it. Every registration added above stays in that one shared
            // collection.
            return services;
        }
    }
}
