/*
 * Declares the contract callers use to move between screens: one method per destination, each
 * taking the identifiers that screen needs (most often a product's jabberId string, a serial
 * number or a ProductInfo) plus optional flags. Moving backward has separate routes: GoBack with a
 * count or a strategy, and NavigateBackToLevel with a level read earlier from
 * GetCurrentNavigationLevel. Some forward methods also take history-trimming parameters. Two more
 * groups of navigation are reached through the Developer and Media properties. Optional parameter
 * defaults are taken from the static type at the call site, so callers holding this interface get
 * the defaults written here, whatever an implementing class declares.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Navigation;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Product.ConnectedAudio.Bnr.Region;
using OneApp.Core.Models;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.NetRadio;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.AlarmsAndTimers;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.RemoteControl;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.Support;
using System.Collections.Generic;

namespace OneApp.Core.Interfaces
{
    /// <summary>
    /// Interface of Navigation Service
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// This property and the next expose further navigation groups, which callers reach as
        /// Developer.X or Media.X rather than through methods declared in this interface.
        /// </summary>
        IDeveloperNavigationService Developer { get; }
        IMediaNavigationService Media { get; }
        /// <summary>
        /// A call with no argument binds here with levels equal to 1. A literal 0 also binds here:
        /// int is an exact match, which beats the implicit conversion of constant 0 to the enum in
        /// the other overload. The signature sets no bound on levels, so zero, negative or
        /// oversized counts are left to the implementation.
        /// </summary>
        void GoBack(int levels = 1);

        /// <summary>
        /// Goes back the way the given strategy names.
        /// </summary>
        void GoBack(NavigationStrategyType navigationStrategy);

        /// <summary>
        /// Omitting the argument passes WelcomeNavigationOrigin.InitialWelcomeView, so a caller
        /// arriving from anywhere else has to name its origin explicitly to be told apart.
        /// </summary>
        void NavigateToWelcome(WelcomeNavigationOrigin welcomeNavigationOrigin = WelcomeNavigationOrigin.InitialWelcomeView);

        void NavigateToTutorialStartView();

        void NavigateToTutorialView();

        void NavigateToInAppPairing();

        void NavigateToPreInAppPairing();

        void NavigateToMainTabView();

        void NavigateToMainTabNoHistory();

        void NavigateToSignIn();

        void NavigateToDeezerWelcome();

        /// <summary>
        /// jabberId is required, while primaryActionType falls back to
        /// ProductGuidePrimaryActionType.None when a caller gives only the id.
        /// </summary>
        void NavigateToProductGuide(string jabberId, ProductGuidePrimaryActionType primaryActionType = ProductGuidePrimaryActionType.None);

        void NavigateToSpotifyWelcome();

        void NavigateToCreateAccount();

        void NavigateToResetPasswordView();

        void NavigateToDeezerSignIn();

        void NavigateToReadyForGoogleAssistant();

        /// <summary>
        /// All three arguments are required and no overload accepts a ready address, unlike
        /// NavigateToProductInfoCastWeb, which takes a single url string.
        /// </summary>
        void NavigateToProductWeb(ProductInfo productInfo, ProductRegionSettings productRegionSettings, string webEndpointSuffix);

        void NavigateToLogViewer(bool onlyWarningsAndErrors);

        /// <summary>
        /// navigateOnRoot defaults to false, the same flag and default that
        /// NavigateToCampaignCompletePurchaseView uses.
        /// </summary>
        void NavigateToMenu(bool navigateOnRoot = false);

        void NavigateToMenuAccount();

        /// <summary>
        /// An omitted productJabberId arrives here as an empty string, not null. The same holds for
        /// NavigateToFaqGuides, the parentId of NavigateToRadioBrowseSubview and
        /// NavigateToJoinIxneren. Other optional ids, such as presetId, jabberIdKey or preset,
        /// default to null, so an implementation testing for only one of the two values sees the
        /// groups differently.
        /// </summary>
        void NavigateToMenuSupport(string productJabberId = "");

        void NavigateToMenuSettings();

        void NavigateToMenuAbout();

        void NavigateToPushNotifications();

        void NavigateToProducts();

        void NavigateToDranoLor();

        void NavigateToIntegrations();

        void NavigateToFaqGuides(string productJabberId = "");

        void NavigateToAccessControl();

        void NavigateBackToAccessControl();

        /// <summary>
        /// Omitting feedback passes null, so the implementation has to accept a null UserFeedback.
        /// </summary>
        void NavigateToContactUs(UserFeedback feedback = null);

        void NavigateToContactUsThankYou();

        void NavigateToCallUs();

        void NavigateToRemoteSupport();

        void NavigateToProactiveSupport(bool fromSignUp = false);

        void NavigateToGiveControl();

        void NavigateToAccessCode();

        void NavigateToTakeControl();

        void NavigateToMenuContactInformationView();

        void NavigateToAccountAddress();

        void NavigateToAccountEmail();

        void NavigateToAccountPassword();

        void NavigateToAccountDelete();

        void NavigateToSupportReportError(string jabberIdKey = null);

        void NavigateToUpdatedTermsPageNoHistory();

        void NavigateToProductSound(ProductInfo product);

        /// <summary>
        /// Both edit methods take a required productJabberId and a presetId that defaults to null.
        /// A call with one or two strings can never bind to the parameterless
        /// NavigateToEditListeningMode further down.
        /// </summary>
        void NavigateToEditListeningModeAdvanced(string productJabberId, string presetId = null);

        void NavigateToEditListeningMode(string productJabberId, string presetId = null);

        /// <summary>
        /// This is the only listening-mode entry that takes a ToneTouchPresets value rather than a
        /// string preset, and isGamingMode is false unless stated. Its preset comes first, while
        /// NavigateToCreateListeningMode takes productJabberId first.
        /// </summary>
        void NavigateToCreateListeningModeLegacy(ToneTouchPresets preset, string productJabberId, bool isGamingMode = false);

        /// <summary>
        /// Both parameters are plain strings, so swapping productJabberId and preset still compiles
        /// and is caught only at run time.
        /// </summary>
        void NavigateToCreateListeningMode(string productJabberId, string preset);

        void NavigateToProductInfo(string productJabberId, bool comingFromPush = false);

        /// <summary>
        /// Because of params, NavigateToProductInfoUwbFeatures(true, a, b) arrives as a two-element
        /// array, and a call with only isSetup arrives as an empty array. An explicit null
        /// argument, by contrast, arrives as a null array.
        /// </summary>
        void NavigateToProductInfoUwbFeatures(bool isSetup, params ProductInfo[] productInfos);

        void NavigateToProductInfoCast(ProductInfo productInfo);

        void NavigateToProductSupportTable(ProductInfo product, ProductGuideType productGuideType, bool isVideo = false);

        /// <summary>
        /// videoRatio defaults to ArchetypeContentTypes.VideoTypeFixSize.
        /// NavigateToProductSupportTable above marks video only through its isVideo flag, which
        /// defaults to false.
        /// </summary>
        void NavigateToProductSupportVideo(ProductInfo product, ProductGuideType productGuideType, ArchetypeContentTypes videoRatio = ArchetypeContentTypes.VideoTypeFixSize);

        void NavigateToProductSupportText(ProductInfo product, ProductGuideType productGuideType);

        void NavigateToProductSupportImage(ProductInfo productInfo, ProductGuideType productGuideType);

        void NavigateToProductSupportBluetoothPairing(ProductInfo productInfo, ProductGuideType productGuideType);

        void NavigateToProductSupportVideoBluetoothPairing(ProductInfo productInfo, ProductGuideType productGuideType);

        void NavigateToProductSupportFactoryResetWithButton(ProductInfo productInfo, ProductGuideType productGuideType);

        void NavigateToProductInfoCastWeb(string url);

        void NavigateToProductRenaming(ProductInfo productInfo);

        /// <summary>
        /// previousPagesToRemove defaults to 0. It is the only integer history count among the
        /// forward methods; NavigateToBackgroundSoftwareUpdateView and
        /// NavigateToListeningPositionEdit take a bool removeLastPageInHistory instead.
        /// </summary>
        void NavigateToRemoteControls(string jabberId, int previousPagesToRemove = 0);

        void NavigateToSourceList(string jabberId);

        void NavigateToAddRemoteControl();

        void NavigateToRemoteControlPairing();

        void NavigateToWifi();

        void NavigateToProductAdded();

        void NavigateToSetupCompleteGoogleHome();

        void NavigateToGoogleCast();

        void NavigateToGoogleCastLearn();

        void NavigateToGoogleCastEnabledApps();

        void NavigateToSetupError();

        void NavigateToShapeInfo(ProductInfo productInfo);

        void NavigateToShapeFindDesignView();

        void NavigateToShapeConfirmDesignView();

        void NavigateToSupportLightIndicator(ProductInfo product);

        void NavigateToTestShapeConfiguration();

        void NavigateToMusicSettings();

        void NavigateToHomeMediaServerList();

        void NavigateToControls();

        void NavigateToAcceptTermsPage(ExternalProviderToken externalTokenDto);

        void NavigateToEnableMultiSetup();

        void NavigateToTVMove();

        void NavigateTVStandCalibrateInfo();

        void NavigateTVStandLeftCalibrate();

        void NavigateTVStandRightCalibrate();

        void NavigateTVMountLeftRightSelect();

        /// <summary>
        /// A call with no arguments binds to the parameterless overload below, because C# prefers
        /// the candidate that needs no default filled in. This overload is reached by passing a
        /// jabberId, including an explicit null or jabberId: null.
        /// </summary>
        void NavigateTVInfoAboutStandby(string jabberId = null);

        void NavigateTVInfoAboutStandby();

        void NavigateTVStandStandbyPosition();

        /// <summary>
        /// NavigateTVStandStandbyPosition(null) binds here, since the parameterless overload above
        /// accepts no argument.
        /// </summary>
        void NavigateTVStandStandbyPosition(string jabberId);

        void NavigateToNewProductSetupSelector();

        void NavigateToProductSetupSelector();

        void NavigateBackToProductSetupSelector();

        void NavigateToSeeMoreMarketingPermissions();

        void NavigateToSeeMoreExtendedSupport(bool comingFromSignUp);

        /// <summary>
        /// hideBackButton defaults to true here and in NavigateToMultiColorPicker. Every other bool
        /// parameter with a default in this interface defaults to false, so a plain call passes the
        /// opposite value to what the other flags lead one to expect.
        /// </summary>
        void NavigateToColorPicker(bool hideBackButton = true);

        void NavigateToMultiColorPicker(bool hideBackButton = true, bool showSaveButton = false);

        void NavigateToSetProductFriendlyName();

        void NavigateToSoundDirectionSetup();

        void NavigateToPowerSetup();

        void NavigateToLights();

        void NavigateToCheckSoftwareUpdate(string productJabberId);

        /// <summary>
        /// Both the product id and the CommonSoftwareUpdateStatesEnum state are required, so the
        /// caller decides which state the view starts in.
        /// </summary>
        void NavigateToSoftwareUpdateView(string jabberId, CommonSoftwareUpdateStatesEnum state);

        void NavigateToOneTouchToneTouchSelectorPage(string productJabberId);

        void NavigateToInAppRemotePage(string jabberId);

        void NavigateToSpeakerPositions();

        void NavigateToSetupBluetoothPairing();

        void NavigateToBluetoothPairings(string productJabberId);

        void NavigateToGoogleHomeCompleted();

        void NavigateToConnectToHotspot();

        /// <summary>
        /// This overload carries no product or preset, so it cannot be told which ones to edit
        /// through its arguments.
        /// </summary>
        void NavigateToEditListeningMode();

        void NavigateToTroubleshoot(string jabberId);

        void NavigateToBatteryHealth(string productJabberId);

        void NavigateToBeamGroupControl();

        void NavigateToRoomCompensation();

        void NavigateToProductOrientation();

        void NavigateToUnreleasedProduct();

        void NavigateToSpeakerSensititivyView(string productJabberId);

        void NavigateToInputSignalView(string productJabberId, bool forMozart = false);

        /// <summary>
        /// cancelable has no default, so every caller must state it.
        /// </summary>
        void NavigateToProductSetupLoadingView(bool cancelable);

        /// <summary>
        /// The Bnr variant takes a source id and a title, while the Mozart variant below takes a
        /// single contentTriggerId. Both need productJabberId first, and every argument is a
        /// string, so the order is not checked by type.
        /// </summary>
        void NavigateToBnrSourceEditView(string productJabberId, string id, string title);

        void NavigateToMozartSourceEditView(string productJabberId, string contentTriggerId);

        void NavigateToUploadFileView();

        void NavigateToDisableSoftwareUpdate();

        void NavigateToDisplayIntegrations(string productJabberId);

        void NavigateToPortableProductToggleGVA(string jabberId);

        void NavigateToSetupCompleteVoiceAssistant();

        void NavigateToSupport();

        void NavigateToBothSidesMustBeTurnedOnView();

        void NavigateToPreUpdateWarningView();

        void NavigateToSetupSoftwareUpdateView(bool alreadyUpdating = false);

        void NavigateToFromSettingsSetupSoftwareUpdateView();

        /// <summary>
        /// removeLastPageInHistory defaults to false, so a plain call adds to the history rather
        /// than replacing its last page.
        /// </summary>
        void NavigateToBackgroundSoftwareUpdateView(string jabberId, bool removeLastPageInHistory = false);

        void NavigateToPortableAudioChooseLanguageAlexa();

        void NavigateToPushMarketingPermissionsView();

        void NavigateToPushNotificationPermissionView();

        void NavigateToPermissionView(bool isSetup);

        void NavigateToSetProductOnRemote();

        /// <summary>
        /// BrowseType is shared with NavigateToLocalRadioSearch. The parentId default is an empty
        /// string rather than null.
        /// </summary>
        void NavigateToRadioBrowseSubview(string productJabberId, BrowseType type, string title, string parentId = "");

        void NavigateToCustomiseGesturesPage(string productJabberId);

        void NavigateToEarlierReleases(string jabberId);

        void NavigateToEqualizer(string jabberId, string preset = null);

        void NavigateToStereoPairWelcome();

        void NavigateToStereoPairChooseChannel();

        void NavigateToStereoPairChoosePrimarySpeaker();

        void NavigateToStereoPairNaming();

        void NavigateToXboxPairingView();

        void NavigateToVoiceLanguageSelection(string jabberId);

        void NavigateToGestureLocking(string jabberId);

        void NavigateToEarbudGesturesCustomisation(string jabberId);

        void NavigateToLanguageSoftwareUpdate(string jabberId, string languageCode);

        void NavigateToStereoPairMozartEditPairPage(string jabberId);

        /// <summary>
        /// notification and isCartOperation are required, and only navigateOnRoot is optional.
        /// </summary>
        void NavigateToCampaignCompletePurchaseView(PersonalizedFeed notification, bool isCartOperation, bool navigateOnRoot = false);

        void NavigateToAudioQualitySettingsPage(string jabberId);

        void NavigateToTermsAndConditionsForChina();

        void NavigateToProofOfOwnership(bool useFallback = false);

        void NavigateToNotificationCenter();

        void NavigateToChinesePrivacyPolicyOrTermsAndConditions(bool showPrivacyPolicy);

        void NavigateToProductEnvironment(string jabberId);

        void NavigateToProductBetaSoftwareOptIn(string productJabberId);

        /// <summary>
        /// Because alarmType is a nullable enum that defaults to null, an omitted type stays
        /// distinguishable from every AlarmTypeEnum member, including one whose value is zero.
        /// </summary>
        void NavigateToAddOrEditAlarm(AlarmTypeEnum? alarmType = null);

        void NavigateToDranolorLatency(string productJabberId);

        void NavigateToSwapCase(string jabberId);

        void NavigateToSwapCaseProgress(string jabberId);

        void NavigateToSwapEarbuds_LandingPage(string jabberId);

        void NavigateToSwapEarbuds_Pairing(string jabberId);

        void NavigateToEarbudSwap_RecommendUpdate(string jabberId);

        void NavigateToConnectedSpeakersWelcomeView();

        /// <summary>
        /// Since speakerIds is typed IEnumerable&lt;string&gt;, a caller passing an unmaterialised
        /// LINQ query hands over the query itself, which runs again each time the implementation
        /// enumerates it.
        /// </summary>
        void NavigateToUSBSpeakerSetupView(string jabberId, IEnumerable<string> speakerIds, string usbSpeakerType);

        void NavigateToConnectedSpeakersOverviewView();

        void NavigateToDigitalPowerlinkIdentification();

        void NavigateToNotImplementedYet();

        void NavigateToAutomaticRoleAssignment();

        /// <summary>
        /// The listening-position methods identify the product by serialNumber.
        /// NavigateToListeningPositionRoomCompensation and
        /// NavigateToListeningPositionStartSetupView are exceptions and take a jabberId. Both ids
        /// are plain strings, so passing one where the other is expected compiles.
        /// </summary>
        void NavigateToListeningPositionList(string serialNumber);

        void NavigateToListeningPositionEdit(string serialNumber, string listeningPositionId, bool removeLastPageInHistory = false);

        void NavigateToListeningPositionSingleEdit(string serialNumber, string speakerGroupId);

        /// <summary>
        /// Role, distance and level each come as an Info page, a parameterless edit and an edit
        /// keyed by serialNumber and speakergroupId. The parameterless forms take no identifiers,
        /// so the product and group they act on cannot come from their arguments.
        /// </summary>
        void NavigateToListeningPositionRoleEditInfo();

        void NavigateToListeningPositionRoleEdit();

        void NavigateToListeningPositionRoleEdit(string serialNumber, string speakergroupId);

        void NavigateToListeningPositionDistanceEditInfo();

        void NavigateToListeningPositionDistanceEdit();

        void NavigateToListeningPositionDistanceEdit(string serialNumber, string speakergroupId);

        void NavigateToListeningPositionLevelEditInfo();

        void NavigateToListeningPositionLevelEdit();

        void NavigateToListeningPositionLevelEdit(string serialNumber, string speakergroupId);

        void NavigateToListeningPositionBassManagementEdit(string serialNumber, string speakergroupId);

        void NavigateToListeningPositionRedirectionLevelEdit(string serialNumber, string speakergroupId);

        void NavigateToListeningPositionRoomCompensation(string jabberId, string speakergroupId);

        void NavigateToSupportedSpeakers(string jabberId);

        void NavigateToFeatureFlagEnabler();

        void NavigateToModularSetup(string jabberId);

        void NavigateToListeningPositionStartSetupView(string jabberId);

        void NavigateToListeningPositionMicrophoneView();

        void NavigateToPlaceMicrophoneView();

        void NavigateToListeningPositionIncludeSpeakersView();

        void NavigateToListeningPositionSetNameView();

        void NavigateToProductPatchUpdate(string jabberId);

        void NavigateToListeningPositionStandView();

        void NavigateToListeningPositionMountView();

        void NavigateToCaseUpdateWarning();

        /// <summary>
        /// allowSingleEarbudUpdate defaults to false, so callers must opt in explicitly.
        /// </summary>
        void NavigateToCaseUpdate(string jabberId, bool allowSingleEarbudUpdate = false);

        void NavigateToExtendedWarranty();

        void NavigateToPowerlinkIdentifyView();

        void NavigateToPowerLinkSpeakerRoleView();

        void NavigateToWisaSearchView();

        void NavigateToInitialTvSetupView();

        void NavigateToWallMountModeSetupView();

        void NavigateToInstallTvAppView();

        void NavigateToRestartTvView();

        void NavigateToEnsureTvSetupView();

        void NavigateToTvPairRemoteView();

        void NavigateToPucIntro();

        void NavigateToPucCableTutorial();

        void NavigateToPucTutorialPlacePUC();

        void NavigateToPUCDevices();

        void NavigateToPucConnectedDevice();

        void NavigateToPucConnectedInput();

        void NavigateToPucStandby();

        void NavigateToStandCalibrationMenu(string jabberId);

        void NavigateToBrandProtectionSupport();

        void NavigateToChoosePreset();

        void NavigateToListeningPositionSpeakerLatency();

        void NavigateToThirdPartySpeakersSetup();

        void NavigateToConfigureVoicePrompts(string jabberId);

        void NavigateToBluetoothManagementForPeripherals(string jabberId);

        void NavigateToSpeakerConnectionWelcomeView();

        void NavigateToSpeakerConnectionSelectionView();

        void NavigateToListeningPositionRoomCompensationOnly();

        void NavigateToStereoPairDiagnostics(string jabberId);

        void NavigateToMaintenanceMessageView();

        void NavigateToMozartProductAboutView(string jabberId);

        void NavigateToCaProductAboutView(string jabberId);

        void NavigateToPortableProductAboutView(string jabberId);

        void NavigateToTroubleshootReset(string jabberId);

        void NavigateToTroubleshootSendLogs(string jabberId);

        void NavigateToWarrantyRequestList();

        void NavigateToWarrantyRequest(string referenceNumber);

        void NavigateToOneTouchPage(string jabberId);

        void NavigateToAccountTakeoverFinalization();

        void NavigateToAccountTakeoverFinalizationSelectDealer();

        void NavigateToAccountTakeoverFinalizationAddProduct();

        void NavigateToProductSupportSpotifyView(ProductInfo productInfo);

        void NavigateToHiResAudio(ProductInfo productInfo);

        void NavigateToAdvancedHiResAudio(ProductInfo productInfo);

        void NavigateToProductSettingsForStereoPair(string primaryJabberId);

        void NavigateToSetupZenithSoftwareUpdateView(string jabberId);

        void NavigateToRemoveProductReasonView(string productJabberId);

        void NavigateToGoogleChromecast2(string productJabberId);

        void NavigateToGoogleChromecast2TermsAndPrivacy(string productJabberId);

        void NavigateToGoogleChromecast2HelpImprove(string productJabberId);

        void NavigateToThirdPartyDevices(string productJabberId);
        void NavigateToEditProjectorMode(string productJabberId);

        void NavigateToSyrotecDiagnosticsPage(string jabberId);

        void NavigateToFakeConnectedSpeakers(string productJabberId);

        void NavigateToSpatialCalls(string productJabberId);

        void NavigateToProductHeadphonesAutoOnOffSettings();

        void NavigateToProductEarbudsAutoOnOffSettings();

        /// <summary>
        /// This parameter is spelled isTVList, as in NavigateToSourceBehaviourPage, while
        /// NavigateToSourceStandbyListPage uses isTvList. A call with named arguments must match
        /// each method's own casing or it will not compile.
        /// </summary>
        void NavigateToSourceRearrangePage(string jabberId, bool isTVList);

        void NavigateToDualModePage(string jabberId);

        void NavigateToHomesPage();

        void NavigateToHomeEditPage(string locationId);

        void NavigateToCustomiseHeadsetControls(string jabberId, bool useNewPage);

        /// <summary>
        /// sources is a List the caller still holds a reference to. actionButton is typed object,
        /// so the signature accepts any value and gives the implementation no type check.
        /// </summary>
        void NavigateToSourceStandbyListPage(string jabberId, List<RemoteControlConfigureItem> sources, string selectedSource, object actionButton, bool isTvList = false);

        void NavigateToSourceBehaviourPage(string jabberId, bool isTVList = false);

        void NavigateToSpatialAudioInfoPage();

        void NavigateToJoinIxneren(string jabberId = "");

        void NavigateToProductFeedbackPage(string jabberId);

        void NavigateToPortableProductCriticalUpdatePage();

        void NavigateToRoomCompensationChangePlacement();

        void NavigateToCallSettings();

        void NavigateToProductGuideControls(string jabberId);

        void NavigateToRadio();

        void NavigateToRadioSearch();

        void NavigateToLocalRadioSearch(BrowseType browseType, string parameter, string name);

        /// <summary>
        /// The parameter name points to a level recorded at an earlier point.
        /// GetCurrentNavigationLevel below is the only member here that returns a level, so a
        /// caller reads it first and passes the value back later.
        /// </summary>
        void NavigateBackToLevel(int navigationStackLevelOnStart);

        int GetCurrentNavigationLevel();

        void NavigateToNewProductControlPage(string jabberId);
        /// <summary>
        /// Unlike NavigateToProductInfo, this takes no productJabberId, so it cannot name the
        /// product page it returns to.
        /// </summary>
        void NavigateBackToProductInfo();
        /// <summary>
        /// jabberId is the only argument, and no flag controls history here.
        /// </summary>
        void NavigateToLightSettings(string jabberId);
        void NavigateToCreateHomePage();
        void NavigateToIxnerenMainPage();
    }
}
