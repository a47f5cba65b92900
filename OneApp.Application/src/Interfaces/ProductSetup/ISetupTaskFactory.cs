/*
 * Declares where setup code gets its task objects. It offers a generic CreateTask for any type,
 * plus one named creator for each task class. A few creators take flags or delegates that
 * configure the task when it is created. The return types come from the task namespaces imported
 * above, grouped by area such as Wifi, Bluetooth, stereo pairs, listening position and stand. The
 * interface holds no state and requires no order of calls. Whether each call builds a new instance
 * or reuses one is left to the implementing class.
 */
using System;
using OneApp.Core.Models.Product;
using OneApp.Application.Providers.ProductSetup.Tasks.Setup;
using OneApp.Core.Models.Product.Capability;
using OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;
using OneApp.Application.Providers.ProductSetup.Tasks.Account;
using OneApp.Application.Providers.ProductSetup.Tasks.puc;
using OneApp.Application.Providers.ProductSetup.Tasks.Initialize;
using OneApp.Application.Providers.ProductSetup.Tasks.Cast;
using OneApp.Application.Providers.ProductSetup.Tasks.Update;
using OneApp.Application.Providers.ProductSetup.Tasks.Misc;
using OneApp.Application.Providers.ProductSetup.Tasks.Google;
using OneApp.Application.Providers.ProductSetup.Tasks.VoiceAssistant;
using OneApp.Application.Providers.ProductSetup.Tasks.Name;
using OneApp.Application.Providers.ProductSetup.Tasks.Wifi;
using OneApp.Application.Providers.ProductSetup.Tasks.Navigation;
using OneApp.Application.Providers.ProductSetup.Tasks.Legacy;
using OneApp.Application.Providers.ProductSetup.Tasks.Hotspot;
using OneApp.Application.Providers.ProductSetup.Tasks.China;
using OneApp.Application.Providers.ProductSetup.Tasks.Sound;
using OneApp.Application.Providers.ProductSetup.Tasks.Bluetooth;
using OneApp.Application.Providers.ProductSetup.Tasks.Edge;
using OneApp.Application.Providers.ProductSetup.Tasks.PushMarketing;
using OneApp.Application.Providers.ProductSetup.Tasks.ConnectedSpeakers;
using OneApp.Application.Providers.ProductSetup.Tasks.ListeningModes;
using OneApp.Application.Providers.ProductSetup.Tasks.StereoPair;
using OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;
using OneApp.Application.Providers.ProductSetup.Tasks.TVStand;
using OneApp.Application.Providers.ProductSetup.Tasks.Location;
using OneApp.Application.Providers.ProductSetup.Tasks.Remote;
using OneApp.Application.Providers.ProductSetup.Tasks.TV;
using OneApp.Application.Providers.ProductSetup.Tasks.Navigation.Software;
using OneApp.Application.Providers.ProductSetup.Tasks;

namespace OneApp.Application.Interfaces.ProductSetup
{
    /// <summary>
    /// Every member is synchronous and returns a concrete task class rather than an interface.
    /// Callers can therefore use members that belong to one task type without casting. No creator
    /// here can report failure except by throwing or returning null, so callers that need a task
    /// must handle whatever the implementation does.
    /// </summary>
    public interface ISetupTaskFactory
    {
        /// <summary>
        /// TTask has no constraint, so the signature accepts any type, including value types and
        /// types without a public constructor. Whether a given type can actually be produced is up
        /// to the implementation. The named creators below fix their return types at compile time
        /// instead, which catches a wrong task type when building rather than when running.
        /// </summary>
        TTask CreateTask<TTask>();
        /// <summary>
        /// checkFunc is a predicate over a Capabilities value. skipComponent defaults to false, and
        /// because that default is declared on the interface, a call through ISetupTaskFactory that
        /// omits it passes false whatever default an implementation declares. For example,
        /// CreateCheckCapabilityTask(f) made through this interface is CreateCheckCapabilityTask(f,
        /// false).
        /// </summary>
        CheckCapabilityTask CreateCheckCapabilityTask(Func<Capabilities, bool> checkFunc, bool skipComponent = false);
        /// <summary>
        /// Works like CreateCheckCapabilityTask, with the same optional skipComponent, except that
        /// the predicate receives a ProductSoftware value. The method name leaves out the word
        /// Check that the returned CheckProductSoftwareTask carries, so search by return type when
        /// tracing callers.
        /// </summary>
        CheckProductSoftwareTask CreateProductSoftwareTask(Func<ProductSoftware, bool> checkFunc,
            bool skipComponent = false);

        /// <summary>
        /// Parameterless creators like this one give callers no way to configure the task at
        /// creation. Any settings must come from the implementation or be set on the returned
        /// object afterwards.
        /// </summary>
        DetermineIfSoftApSetupTask CreateDetermineSoftApSetupTask();
        GetUpdateAvailableInfoTask CreateGetUpdateAvailableInfoTask();
        ShouldPerformSoftwareUpdateTask CreateShouldPerformSoftwareUpdateTask();
        AddToAccountTask CreateAddToAccountTask();
        CheckFinalSetupTask CreateCheckFinalSetupTask();
        CheckForClassicsAdapterTask CreateCheckForClassicsAdapterTask();
        CheckIfRalvinexConnectShapeTask CreateCheckIfRalvinexConnectShapeTask();
        PerformPucSelectionTask CreatePerformPucSelectionTask();
        PopulateConnectedAudioProductTask CreatePopulateConnectedAudioProductTask();
        PopulatePortableAudioProductTask CreatePopulatePortableAudioProductTask();
        DisconnectBlePortableAudioProductTask CreateDisconnectBlePortableAudioProductTask();
        DisconnectBleConnectedAudioProductTask CreateDisconnectBleConnectedAudioProductTask();
        
        /// <summary>
        /// The method names and return types differ here. CreateSkipNameTask returns a
        /// CheckIfRenameShouldBeRunTask, and the next creator returns a
        /// CheckIfSpatialInteractionsSetupShouldBeRunTask, so look for callers by method name as
        /// well as by class.
        /// </summary>
        CheckIfRenameShouldBeRunTask CreateSkipNameTask();
        CheckIfSpatialInteractionsSetupShouldBeRunTask CreateSkipSpatialInteractionsSetupTask();
        LightsTask CreateLightsTask();
        AcceptChromecastTermsTask CreateAcceptChromecastTermsTask();
        CreateProductTask CreateCreateProductTask();
        UpdateProductSoftwareTask CreateUpdateProductSoftwareTask();
        PreCaseUpdateWarningTask CreatePreCaseUpdateWarningTask();
        CaseAppFirmwareTask CreateCaseAppFirmwareTask();
        RegisterCaseAppFirmwareTask CreateRegisterCaseAppFirmwareTask();
        
        SetCaseDFUModeTask CreateSetCaseDFUModeTask();
        FinishSoftwareUpdateTask CreateFinishSoftwareUpdateTask();
        AssetCheckerTask CreateAssetCheckerTask();
        SetCredentialsOnProductTask CreateSetCredentialsOnProductTask();
        SetCloudConnectionOnProductTask CreateSetCloudConnectionProductTask();
        SetRadioServiceOnProductTask CreateSetRadioServiceOnProductTask();
        SetLogReportingOnProductTask CreateSetLogReportingOnProductTask();
        /// <summary>
        /// useMultiSpeakerNameLogic defaults to false when it is omitted through this interface. A
        /// caller receives the multi-speaker variant only by passing true explicitly.
        /// </summary>
        SetNameOnProductTask CreateSetNameOnProductTask(bool useMultiSpeakerNameLogic = false);
        SetWifiOnProductTask CreateSetWifiOnProductTask();
        /// <summary>
        /// This is the only creator here that takes an Action. The caller hands the step to run to
        /// the factory as a delegate at creation time, so the delegate's captured state lives as
        /// long as the task holds it.
        /// </summary>
        NavigationTask CreateNavigationTask(Action action);
        AbortSetupNavigationTask CreateAbortSetupNavigationTask();
        NavigateToErrorPageTask CreateNavigateToErrorPageTask();
        DoneNavigationTask CreateDoneNavigationTask();
        DoneSettingsNavigationTask CreateDoneSettingsNavigationTask();
        GetWifiListTask CreateGetWifiListTask();
        GetHotspotWifiListTask CreateGetHotspotWifiListTask();
        GetHotspotFinderTask CreateGetHotspotFinderTask();
        TryGetPreselectedWifiTask CreateTryGetPreselectedWifiTask();
        FindProductTask CreateFindProductTask();
        
        FindProductByIPAddressTask CreateFindProductByIPAddressTask();
        CheckDiscoveryMethodTask CreateCheckDiscoveryMethodTask();
        CheckSetupPreselectionTask CreateCheckSetupPreselection();
        /// <summary>
        /// CreateCheckSkipCastTask returns SkipCastTask, whereas CreateCheckIfCastShouldBeRunTask
        /// below returns CheckIfCastShouldBeRunTask. These are two distinct classes, so swapping
        /// the calls changes the type received.
        /// </summary>
        SkipCastTask CreateCheckSkipCastTask();
        DiscoverProductTypeTask CreateDiscoverProductTypeTask();
        CheckIfCastShouldBeRunTask CreateCheckIfCastShouldBeRunTask();
        SkipIfNotInChinaTask CreateSkipIfNotInChinaTask();
        GetSoundDspFiltersTask CreateGetSoundDspFiltersTask();
        DiscoverProductAfterWifiTask CreateDiscoverProductAfterWifiTask();
        SetSoundDspFilterOnProductTask CreateSetSoundDspFilterOnProductTask();
        
        /// <summary>
        /// Takes three independent flags, all false by default, so a call with no arguments is
        /// CreateCheckBluetoothPairingTask(false, false, false). All three are bool and easy to
        /// confuse by position, so named arguments at call sites avoid passing a flag into the
        /// wrong slot.
        /// </summary>
        CheckBluetoothPairingTask CreateCheckBluetoothPairingTask(bool isInitialBluetoothCheck = false, bool isLate = false,
            bool shouldSkipPlatformCheck = false);
        SetColorTask CreateSetColorTask();
        GetColorListTask CreateGetColorListTask();
        GetMultipartColorListTask CreateGetMultipartColorListTask();
        UpdateBluetoothProductSoftwareTask CreateUpdateBluetoothProductSoftwareTask();
        DowngradeBluetoothProductSoftwareTask CreateDowngradeBluetoothProductSoftwareTask();
        ReconnectAfterRebootTask CreateReconnectAfterRebootTask();
        /// <summary>
        /// throwsOnNotFound has no default and must always be given. discoveryCycles defaults to
        /// 15, so CreateFindLegacyProductTask(true) equals CreateFindLegacyProductTask(true, 15).
        /// The signature does not restrict the int, so zero or negative counts reach the
        /// implementation unchanged.
        /// </summary>
        FindLegacyProductTask CreateFindLegacyProductTask(bool throwsOnNotFound, int discoveryCycles = 15);
        CheckShouldConnectToHotspotTask CreateCheckShouldConnectToHotspotTask();
        GetDirectionalSoundValuesTask CreateGetDirectionalSoundValuesTask();
        SetDirectionalSoundTask CreateSetDirectionalSoundTask();
        CheckRelationshipTask CreateCheckRelationShipTask();
        DetermineRoomCompensationTask CreateDetermineRoomCompensationTask();
        DetermineProductOrientationTask CreateDetermineProductOrientationTask();
        AskSkipShapeDesignTask CreateAskSkipShapeDesignTask();
        SkipIfShapeAlreadyConfiguredTask CreateSkipIfShapeAlreadyConfiguredTask();
        LoadShapeDesignTask CreateLoadShapeDesignTask();
        LoadShapeConfigurationTask CreateLoadShapeConfigurationTask();
        ShapeConfigurationCompletedTask CreateShapeConfigurationCompletedTask();
        FinalUICheckTask CreateFinalUICheckTask();
        /// <summary>
        /// cancelable defaults to false, so a loading task obtained without arguments receives
        /// false unless the caller passes true.
        /// </summary>
        SetupLoadingTask CreateSetupLoadingTask(bool cancelable = false);
        SetColorAutomaticallyTask CreateSetColorAutomaticallyTask();
        StartLoadingTask CreateStartLoadingTask();
        FromSettingsTask CreateFromSettingsTask();
        SetRemoteProductTask CreateSetRemoteProductTask();
        RetrieveProductsForRemoteTask CreateRetreiveProductsForRemoteTask();
        SetSetupFlagOnProductTask CreateSetSetupFlagOnProductTask();
        NavigateToGoogleHomeTask CreateNavigateToGoogleHomeTask();
        NavigateToVoiceAssistantTask CreateNavigateToVoiceAssistantTask();
        CheckChooseVoiceAssistantLanguageTask CreateCheckChooseVoiceAssistantLanguageTask();
        GetVoiceAssistantDataTask CreateGetVoiceAssistantDataTask();
        SetVoiceAssistantLanguageTask CreateSetVoiceAssistantLanguageTask();
        AcceptTermsOnProductTask CreateAcceptTermsOnProductTask();
        CheckGoogleSetupTask CreateCheckGoogleSetupTask();
        CheckVoiceAssistantSetupTask CreateCheckVoiceAssistantSetupTask();
        /// <summary>
        /// The returned class is PreUpdateWarningTask even though the method is named for keeping
        /// both sides turned on. Callers get that type and its members.
        /// </summary>
        PreUpdateWarningTask CreateCheckIfBothSidesShouldBeKeptTurnedOnTask();
        FailedWifiTask CreateFailedWifiTask();
        CheckWifiTask CreateCheckWifiTask();
        CheckGoToWifiTask CreateCheckGoToWifiTask();
        CheckWrongPasswordTask CreateCheckWrongPasswordTask();
        FailedTypeDiscoveryTask CreateFailedTypeDiscoveryTask();
        CheckTypeDiscoveryTask CreateCheckTypeDiscoveryTask();
        CheckSupportsHotspotTask CreateCheckSupportsHotspotTask();
        GoToSoftwareUpdateTask CreateGoToSoftwareUpdateTask();
        GoToFromSettingsSoftwareUpdateTask CreateGoToFromSettingsSoftwareUpdateTask();
        IsInAppPairingSupportedTask CreateIsInAppPairingSupportedTask();
        InAppPairingTask CreateInAppPairingTask();
        PushPermissionTask CreatePushPermissionTask();
        DetermineShouldSeePushMarketingPermissionsTask CreateDetermineShouldSeePushMarketingPermissionsTask();
        /// <summary>
        /// isLate defaults to false for this creator and the next. The portable phase method
        /// InAppPairingPhase carries the same optional flag, so a late pairing needs true passed at
        /// each level that is called.
        /// </summary>
        SkipInAppPairingTask CreateSkipInAppPairingTask(bool isLate = false);
        CheckPreInAppPairingTask CreateCheckPreInAppPairingTask(bool isLate = false);
        DetermineWirelessPowerLinkTask CreateDeterminWirelessPowerLinkTask();
        DetermineStereoPairTask CreateDetermineStereoPairTask();
        DetermineStereoPairDPLTask CreateDetermineStereoPairDPLTask();
        DetermineStereoPairNavigationTask CreateDetermineStereoPairNavigationTask();
        DetermineStereoPairUsingDigitalPowerLinkTask CreateDetermineStereoPairUsingDigitalPowerLinkTask();
        /// <summary>
        /// Here the class name itself starts with Create. CreateStereoPairTask returns the class
        /// CreateStereoPairTask, and CreateStereoPairDPLTask likewise returns the class of the same
        /// name.
        /// </summary>
        CreateStereoPairTask CreateStereoPairTask();
        CreateStereoPairDPLTask CreateStereoPairDPLTask();
        PlaySoundAsStereoPairTask CreatePlaySoundAsStereoPairTask();
        /// <summary>
        /// These three method names drop the Task suffix of their classes. For example,
        /// CreateListeningModes returns CreateListeningModesForStereoPairTask, not
        /// CreateInitialListeningModesTask.
        /// </summary>
        SyncPairSettingsTask CreateSyncPairSettings();
        SetDefaultListeningModeTask CreateSetDefaultListeningMode();
        CreateListeningModesForStereoPairTask CreateListeningModes();
        CreateInitialListeningModesTask CreateInitialListeningModesTask();
        AddPairedProductTask CreateAddPairedProductTask();
        SearchForWisaInBackgroundTask CreateSearchForWisaPowerLinkInBackgroundTask();
        ConnectWisaMozartProductsTask CreateConnectWisaMozartProductsTask();
        RemoveUnwantedWisaProductsTask CreateRemoveUnwantedWisaProductsTask();
        WisaOutputConfigurationTask CreateWisaOutputConfigurationTask();
        UpdateConfiguredSetupOnCloudTask CreateUpdateConfiguredSetupOnCloudTask();
        SaveListeningPositionOptimizationTask CreateSaveListeningPositionOptimizationTask();
        CheckStandConnectedTask CreateCheckStandConnectedTask();
        CheckStandTypeIsFloorTask CreateCheckStandTypeIsFloorTask();
        CheckStandTypeIsMountTask CreateCheckStandTypeIsMountTask();
        CheckForExternalSpeakersTask CreateCheckForExternalSpeakersTask();
        DetermineStandConfigTask CreateDetermineStandConfigTask();
        SetStandByPositionTask CreateSetStandByPositionTask();
        /// <summary>
        /// This creator and the next are declared with the same return types as
        /// CreateCheckStandTypeIsMountTask and CreateCheckStandTypeIsFloorTask. The interface does
        /// not show whether the instances they produce are configured differently.
        /// </summary>
        CheckStandTypeIsMountTask CreateDetermineStandTypeNavigationTask();
        CheckStandTypeIsFloorTask CreateDetermineFloorStandNavigationTask();
        CheckStandPositionTask CreateCheckStandPositionTask();
        GetListeningPositionStandPositionTask CreateGetListeningPositionStandPositionTask();
        SaveListeningPositionNameTask CreateSaveListeningPositionNameTask();
        SaveRecalibrationTask CreateSaveRecalibrationTask();
        SaveListeningPositionRoomCompensationTask CreateSaveListeningPositionRoomCompensationTask();
        PrepareForRerunRoomSenseTask CreatePrepareForRerunRoomSenseTask();
        DetermineSpeakersForRoomCompensationTask CreateDetermineSpeakersForRoomCompensationTask();
        DetermineSkipConnectedSpeakersWelcomeComponentTask CreateSkipConnectedSpeakerWelcomeComponent();
        ShouldShowRoleAssignmentErrorTask CreateShouldShowRoleAssignmentErrorTask();
        CheckPowerLinkDoneNavigationTask CreateCheckPowerLinkDoneNavigationTask();
        ShouldShowPUCIntroTask CreateShouldShowPUCIntroTask();
        ShouldShowTutorialPlacePUCTask CreateShouldShowTutorialPlacePUCTask();
        PUCDoneTask CreatePUCDoneTask();
        ShouldShowBrandProtectionTask CreateShouldShowBrandProtectionTask();
        ModularShouldPairRemoteTask CreateModularShouldPairRemoteTask();
        /// <summary>
        /// ModularShouldInitTVSetup is the only return type in this interface whose name lacks the
        /// Task suffix.
        /// </summary>
        ModularShouldInitTVSetup CreateModularShouldInitTVSetup();
        SetRegionOnProductTask CreateSetRegionOnProductTask();
        DetermineDirectivityIncludedSpeakersTask CreateDetermineDirectivityIncludedSpeakersTask();
        DetermineZaldelioLatencyTask CreateDetermineZaldelioLatencyTask();
        ListeningPositionManualCreationSetupTask CreateListeningPositionManualCreationSetupTask();
        DetermineSpeakersInSpeakerGroupForManualTask CreateDetermineSpeakersInSpeakerGroupForManualTask();
        SaveSpeakerGroupForManualTask CreateSaveSpeakerGroupForManualTask();
        SetRoomCompensationPlacementOnProductInfoTask CreateSetRoomCompensationPlacementOnProductInfoTask();
        SkipIfChangePlacementIsNotRequestedTask CreateSkipIfChangePlacementIsNotRequestedTask();
        SetProductOnLocationTask CreateSetProductOnLocationTask();
        ContinueChromecast2FlowTask CreateContinueChromecast2FlowTask();
        ShouldShowPowerLinkLeftRightChannelTask CreateShouldShowPowerLinkLeftRightChannelTask();
        StartBackgroundUpdateIfSupportedTask CreateStartBackgroundUpdateIfSupportedTask();
        CheckIfNavigateToModularTask CreateCheckIfNavigateToModularTask();
        /// <summary>
        /// The foreground and background variants are separate classes with separate creators. A
        /// caller picks the mode by which method it calls, not by a parameter.
        /// </summary>
        ForegroundCheckPortableAudioUpdateTask CreateForegroundCheckPortableAudioUpdateTask();
        BackgroundCheckPortableAudioUpdateTask CreateBackgroundCheckPortableAudioUpdateTask();
    }
}
