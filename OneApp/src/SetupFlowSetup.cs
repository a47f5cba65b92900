/*
 * Adds the guided setup flow definitions and their setup tasks to a dependency injection
 * collection in one fluent chain, so that a flow can later obtain its steps from the container by
 * type. Most entries are transient, so every resolution builds a new object and fills its
 * constructor from the container. Three scoped entries register factory delegates instead. They
 * serve tasks that need a value known only at run time: a callback for one and a flag for the
 * other two. These tasks are built with that value plus services fetched from the provider that
 * created the delegate.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup.SetupCategories;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Application.Providers.ProductSetup.Tasks.Account;
using OneApp.Application.Providers.ProductSetup.Tasks.Bluetooth;
using OneApp.Application.Providers.ProductSetup.Tasks.Cast;
using OneApp.Application.Providers.ProductSetup.Tasks.China;
using OneApp.Application.Providers.ProductSetup.Tasks.ConnectedSpeakers;
using OneApp.Application.Providers.ProductSetup.Tasks.Edge;
using OneApp.Application.Providers.ProductSetup.Tasks.Google;
using OneApp.Application.Providers.ProductSetup.Tasks.Hotspot;
using OneApp.Application.Providers.ProductSetup.Tasks.Initialize;
using OneApp.Application.Providers.ProductSetup.Tasks.Legacy;
using OneApp.Application.Providers.ProductSetup.Tasks.ListeningModes;
using OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;
using OneApp.Application.Providers.ProductSetup.Tasks.Location;
using OneApp.Application.Providers.ProductSetup.Tasks.Misc;
using OneApp.Application.Providers.ProductSetup.Tasks.Name;
using OneApp.Application.Providers.ProductSetup.Tasks.Navigation;
using OneApp.Application.Providers.ProductSetup.Tasks.Navigation.Software;
using OneApp.Application.Providers.ProductSetup.Tasks.Power;
using OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;
using OneApp.Application.Providers.ProductSetup.Tasks.puc;
using OneApp.Application.Providers.ProductSetup.Tasks.PushMarketing;
using OneApp.Application.Providers.ProductSetup.Tasks.Remote;
using OneApp.Application.Providers.ProductSetup.Tasks.Setup;
using OneApp.Application.Providers.ProductSetup.Tasks.SingleOwner;
using OneApp.Application.Providers.ProductSetup.Tasks.Sound;
using OneApp.Application.Providers.ProductSetup.Tasks.StereoPair;
using OneApp.Application.Providers.ProductSetup.Tasks.TV;
using OneApp.Application.Providers.ProductSetup.Tasks.TVStand;
using OneApp.Application.Providers.ProductSetup.Tasks.Update;
using OneApp.Application.Providers.ProductSetup.Tasks.VoiceAssistant;
using OneApp.Application.Providers.ProductSetup.Tasks.Wifi;
using OneApp.Application.Providers.ProductSetup.Tasks.Xbox;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Product;
using OneApp.PageModels.Products.PUC;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;

namespace OneApp
{
    /// <summary>
    /// This class groups the dependency registrations for the guided setup flows, so the app's
    /// startup code can add them all with one call. It is internal and static, holds no state and
    /// exists only to carry the extension method. Flow definitions and tasks resolved by type from
    /// the container must appear here or in another registration extension, or resolving them fails
    /// at the point a flow first needs them.
    /// </summary>
    internal static class SetupFlowSetup
    {
        /// <summary>
        /// This extension method adds the setup flow definitions, the individual setup tasks and
        /// the factories for tasks that need runtime arguments to the given collection. It returns
        /// that same collection so the call can sit in a chain with other registration extensions.
        /// It builds no provider and resolves nothing itself, so calling it has no side effects
        /// beyond adding descriptors. Calling it twice would double every registration. Single
        /// resolutions would still get one instance, but enumerations would return two of each, so
        /// it is meant to be called once per collection. The collection must not be read-only,
        /// which is the case after the host has built its provider, so this has to run while
        /// services are still being configured.
        /// </summary>
        public static IServiceCollection SetupSetupFlows(this IServiceCollection services)
        {
            // Each Add call returns the same collection, which lets the whole list be one
            // expression. Order among distinct types does not affect resolution. For a type listed
            // more than once, a single resolution gets the last entry, while an enumeration yields
            // one instance per entry. The three factories use GetService, which returns null for
            // an unregistered service. A missing dependency therefore reaches the task constructor
            // as null instead of failing when the delegate runs. Objects made with new inside the
            // returned delegates are not created by the container, so it does not dispose them.
            return services
                .AddTransient<PUCSetupFlowDefinition>()
                .AddTransient<PUCIntroFlowDefinition>()
                .AddTransient<ZaldelioSpeakerSetupFlowDefinition>()
                .AddTransient<PostGoogleHomeSetupFlowDefinition>()
                .AddTransient<SettingsChromecastSetupFlowDefinition>()
                .AddTransient<SettingsXboxPairingSetupFlowDefinition>()
                .AddTransient<ModularExternalSpeakerSetupFlowDefinition>()
                .AddTransient<ModularRemoteControlSetupFlowDefinition>()
                .AddTransient<ModularStandCalibrationSetupFlowDefinition>()
                .AddTransient<ModularTvScreenSetupFlowDefinition>()
                .AddTransient<RemoteSystemSetupFlowDefinition>()
                .AddTransient<SettingsTvScreenSetupFlowDefinition>()
                .AddTransient<PowerLinkSpeakersFlowDefinition>()

                .AddTransient<SettingsBluetoothDowngradeSetupFlowDefinition>()
                .AddTransient<SettingsBluetoothUpdateSetupFlowDefinition>()
                .AddTransient<SettingsOwnershipSetupFlowDefinition>()
                .AddTransient<SettingsStandCalibrationSetupFlowDefinition>()
                .AddTransient<SettingsStandRotationCalibrationSetupFlowDefinition>()
                .AddTransient<V22FlowDefinition>()

                .AddTransient<ThirdPartySpeakersFlowDefinition>()
                .AddTransient<WisaSpeakersFlowDefinition>()
                .AddTransient<DigitalPowerlinkIdentificationFlowDefinition>()
                .AddTransient<SettingsConnectedSpeakersFlowDefinition>()
                .AddTransient<SettingsProductOrientationSetupFlowDefinition>()
                .AddTransient<ProductTutorialFlowDefinition>()
                .AddTransient<SettingsSoftwareUpdateSetupFlowDefinition>()
                .AddTransient<SettingsShapeDiagnosticsSetupFlowDefinition>()
                .AddTransient<SettingsSelectShapeDesignSetupFlowDefinition>()
                .AddTransient<SettingsSetupRemoteProductSetupFlowDefinition>()
                .AddTransient<ListeningPositionRerunRoomSenseSetupFlowDefinition>()
                .AddTransient<ListeningPositionRoomCompensationSetupFlowDefinition>()
                .AddTransient<ListeningPositionSetupFlowDefinition>()
                .AddTransient<ManualListeningPositionSetupFlowDefinition>()
                .AddTransient<HeroPortableSetupFlowDefinition>()
                .AddTransient<SyrotecPortableAudioSetupFlowDefinition>()
                .AddTransient<GenericNonChromecastSetupFlowDefinition>()
                .AddTransient<StageSoundBarFlowDefinition>()
                .AddTransient<SettingsRemoteControlSetupFlowDefinition>()
                .AddTransient<DetermineProductTypeSetupFlowDefinition>()
                .AddTransient<SettingsRoomCompensationSetupFlowDefinition>()
                .AddTransient<SettingsSpeakerPositionSetupFlowDefinition>()
                .AddTransient<SettingsStereoPairSetupFlowDefinition>()
                .AddTransient<DratedexSoundSystemFlowDefinition>()
                .AddTransient<JalnoroShapeSoundSystemSetupFlowDefinition>()
                .AddTransient<MozartSoundSystemSetupFlowDefinition>()
                .AddTransient<SettingsColorPickerSetupFlowDefinition>()
                .AddTransient<SettingsWirelessPowerLinkSetupFlowDefinition>()
                .AddTransient<SettingsChooseLanguageSetupFlowDefinition>()
                .AddTransient<SettingsCaseAppFirmwareSetupDefinition>()
                .AddTransient<ModularShouldInitTVSetup>()
                .AddTransient<SetStandByPositionTask>()
                .AddTransient<DetermineStandConfigTask>()
                .AddTransient<PUCDoneTask>()
                .AddTransient<PUCTutorialPlacePUCPageModel>()
                .AddTransient<ShouldShowTutorialPlacePUCTask>()
                .AddTransient<ShouldShowPUCIntroTask>()
                .AddTransient<PerformPucSelectionTask>()
                .AddTransient<ShouldShowPowerLinkLeftRightChannelTask>()
                .AddTransient<WisaOutputConfigurationTask>()
                .AddTransient<RemoveUnwantedWisaProductsTask>()
                .AddTransient<ConnectWisaMozartProductsTask>()
                .AddTransient<CheckPowerLinkDoneNavigationTask>()
                .AddTransient<DetermineSkipConnectedSpeakersWelcomeComponentTask>()
                .AddTransient<SearchForWisaInBackgroundTask>()
                .AddTransient<CheckIfNavigateToModularTask>()
                .AddTransient<CheckIfRalvinexConnectShapeTask>()
                .AddTransient<CheckForClassicsAdapterTask>()
                .AddTransient<GetHotspotWifiListTask>()
                .AddTransient<DetermineIfSoftApSetupTask>()
                .AddTransient<CheckShouldConnectToHotspotTask>()
                .AddTransient<ModularShouldPairRemoteTask>()
                .AddTransient<GetVoiceAssistantDataTask>()
                .AddTransient<ShouldShowRoleAssignmentErrorTask>()
                .AddTransient<SaveRecalibrationTask>()
                .AddTransient<SaveListeningPositionRoomCompensationTask>()
                .AddTransient<SaveListeningPositionOptimizationTask>()
                .AddTransient<SaveListeningPositionNameTask>()
                .AddTransient<PrepareForRerunRoomSenseTask>()
                .AddTransient<ListeningPositionManualCreationSetupTask>()
                .AddTransient<GetListeningPositionStandPositionTask>()
                .AddTransient<DetermineSpeakersForRoomCompensationTask>()
                .AddTransient<DetermineZaldelioLatencyTask>()
                .AddTransient<DetermineDirectivityIncludedSpeakersTask>()
                .AddTransient<CheckStandTypeIsMountTask>()
                .AddTransient<CheckStandTypeIsFloorTask>()
                .AddTransient<CheckStandPositionTask>()
                .AddTransient<CheckStandConnectedTask>()
                .AddTransient<CheckForExternalSpeakersTask>()
                .AddTransient<SaveSpeakerGroupForManualTask>()
                .AddTransient<DetermineSpeakersInSpeakerGroupForManualTask>()
                .AddTransient<RegisterCaseAppFirmwareTask>()
                .AddTransient<CaseAppFirmwareTask>()
                .AddTransient<SetCaseDFUModeTask>()
                .AddTransient<GetMultipartColorListTask>()
                .AddTransient<RequestLocationPermissionTask>()
                .AddTransient<SkipIfNotInChinaTask>()
                .AddTransient<ContinueChromecast2FlowTask>()
                .AddTransient<FindProductByIPAddressTask>()
                .AddTransient<PairXboxTask>()
                .AddTransient<CheckXboxPairingTask>()
                .AddTransient<AssetColorFetchingTask>()
                .AddTransient<SkipCastTask>()
                .AddTransient<CheckIfCastShouldBeRunTask>()
                .AddTransient<AcceptChromecastTermsTask>()
                .AddTransient<DetermineProductOrientationTask>()
                .AddTransient<AskSkipShapeDesignTask>()
                .AddTransient<ShapeConfigurationCompletedTask>()
                .AddTransient<LoadShapeConfigurationTask>()
                .AddTransient<LoadShapeDesignTask>()
                .AddTransient<SkipIfShapeAlreadyConfiguredTask>()
                .AddTransient<SetRemoteProductTask>()
                .AddTransient<RetrieveProductsForRemoteTask>()
                .AddTransient<NavigateToVoiceAssistantTask>()
                .AddTransient<SetVoiceAssistantLanguageTask>()
                .AddTransient<CheckChooseVoiceAssistantLanguageTask>()
                .AddTransient<CheckVoiceAssistantSetupTask>()
                .AddTransient<InAppPairingTask>()
                .AddTransient<CleanUpOwnershipTask>()
                .AddTransient<CheckOwnershipTask>()
                .AddTransient<PopulatePortableAudioProductTask>()
                .AddTransient<LoadCurrentColorAssetsTask>()
                .AddTransient<CheckIxnerenEligibilityTask>()
                .AddTransient<PostOwnershipPopulateTask>()
                .AddTransient<CheckBluetoothPairingTask>()
                .AddTransient<CheckPreInAppPairingTask>()
                .AddTransient<IsInAppPairingSupportedTask>()
                .AddTransient<SetColorTask>()
                .AddTransient<GetColorListTask>()
                .AddTransient<SkipInAppPairingTask>()
                .AddTransient<SetColorAutomaticallyTask>()
                .AddTransient<CheckIfRenameShouldBeRunTask>()
                .AddTransient<RetrieveProductsForRemoteTask>()
                .AddTransient<SetRemoteProductTask>()
                .AddTransient<FailedTypeDiscoveryTask>()
                .AddTransient<DiscoverProductTypeTask>()
                .AddTransient<ShouldShowBrandProtectionTask>()
                .AddTransient<SetRegionOnProductTask>()
                .AddTransient<DetermineStereoPairDPLTask>()
                .AddTransient<NavigateToGoogleHomeTask>()
                .AddTransient<CheckCapabilityTask>()
                .AddTransient<CheckProductSoftwareTask>()
                .AddTransient<SetRadioServiceOnProductTask>()
                .AddTransient<SetDirectionalSoundTask>()
                .AddTransient<SetCloudConnectionOnProductTask>()
                .AddTransient<SetSoundDspFilterOnProductTask>()
                .AddTransient<GetDirectionalSoundValuesTask>()
                .AddTransient<GetSoundDspFiltersTask>()
                .AddTransient<ShouldPerformSoftwareUpdateTask>()
                .AddTransient<GetUpdateAvailableInfoTask>()
                .AddTransient<UpdateProductSoftwareTask>()
                .AddTransient<UpdateBluetoothProductSoftwareTask>()
                .AddTransient<ShouldPerformBluetoothSoftwareUpdateTask>()
                .AddTransient<ReconnectAfterRebootTask>()
                .AddTransient<PreUpdateWarningTask>()
                .AddTransient<PreCaseUpdateWarningTask>()
                .AddTransient<FinishSoftwareUpdateTask>()
                .AddTransient<EnableAutoOnOffTask>()
                .AddTransient<DowngradeBluetoothProductSoftwareTask>()
                .AddTransient<DisableAutoOnOffTask>()
                .AddTransient<BackgroundCheckPortableAudioUpdateTask>()
                .AddTransient<ForegroundCheckPortableAudioUpdateTask>()
                .AddTransient<CanProceedAfterUpdateTask>()
                .AddTransient<StartBackgroundUpdateIfSupportedTask>()
                .AddTransient<GoToSoftwareUpdateTask>()
                .AddTransient<GoToPortableProductCriticalUpdateTask>()
                .AddTransient<GoToFromSettingsSoftwareUpdateTask>()
                .AddTransient<DoneSettingsNavigationTask>()
                .AddTransient<FromSettingsTask>()
                .AddTransient<FindProductTask>()
                .AddTransient<SyncPairSettingsTask>()
                .AddTransient<CreateListeningModesForStereoPairTask>()
                .AddTransient<PlaySoundAsStereoPairTask>()
                .AddTransient<CreateStereoPairDPLTask>()
                .AddTransient<CreateStereoPairTask>()
                .AddTransient<DetermineStereoPairNavigationTask>()
                .AddTransient<SetDefaultListeningModeTask>()
                .AddTransient<DetermineStereoPairTask>()
                .AddTransient<DetermineStereoPairUsingDigitalPowerLinkTask>()
                .AddTransient<CheckIfSpatialInteractionsSetupShouldBeRunTask>()
                .AddTransient<SkipIfChangePlacementIsNotRequestedTask>()
                .AddTransient<SetRoomCompensationPlacementOnProductInfoTask>()
                .AddTransient<DetermineWirelessPowerLinkTask>()
                .AddTransient<DetermineRoomCompensationTask>()
                .AddTransient<SetProductOnLocationTask>()
                .AddTransient<PushPermissionTask>()
                .AddTransient<DetermineShouldSeePushMarketingPermissionsTask>()
                .AddTransient<CheckExtendedWarrantyTask>()
                .AddTransient<FindProductTask>()
                .AddTransient<LightsTask>()
                .AddTransient<NavigateToPowerTask>()
                .AddTransient<NavigateToErrorPageTask>()
                .AddTransient<AbortSetupNavigationTask>()
                .AddTransient<DisconnectBleConnectedAudioProductTask>()
                .AddTransient<DisconnectBlePortableAudioProductTask>()
                .AddTransient<CheckGoogleSetupTask>()
                .AddTransient<SetLogReportingOnProductTask>()
                .AddTransient<AssetCheckerTask>()
                .AddTransient<UpdateConfiguredSetupOnCloudTask>()
                .AddTransient<DiscoverProductAfterWifiTask>()
                .AddTransient<FailedWifiTask>()
                .AddTransient<StartLoadingTask>()
                .AddTransient<AddPairedProductTask>()
                .AddTransient<CreateInitialListeningModesTask>()
                .AddTransient<CheckSupportsHotspotTask>()
                .AddTransient<CheckTypeDiscoveryTask>()
                .AddTransient<CheckWrongPasswordTask>()
                .AddTransient<CheckGoToWifiTask>()
                .AddTransient<CheckWifiTask>()
                .AddTransient<FailedWifiTask>()
                .AddTransient<SetSetupFlagOnProductTask>()
                .AddTransient<AcceptTermsOnProductTask>()
                .AddTransient<SetupLoadingTask>()
                .AddTransient<FinalUICheckTask>()
                .AddTransient<CheckRelationshipTask>()
                .AddTransient<FindLegacyProductTask>()
                .AddTransient<CheckSetupPreselectionTask>()
                .AddTransient<CheckDiscoveryMethodTask>()
                .AddTransient<TryGetPreselectedWifiTask>()
                .AddTransient<GetHotspotFinderTask>()
                .AddTransient<GetWifiListTask>()
                .AddTransient<DoneNavigationTask>()
                .AddTransient<SetWifiOnProductTask>()
                .AddTransient<SetNameOnProductTask>()
                .AddTransient<SetCredentialsOnProductTask>()
                .AddTransient<CreateProductTask>()
                .AddTransient<PopulateConnectedAudioProductTask>()
                .AddTransient<CheckFinalSetupTask>()
                .AddTransient<AddToAccountTask>()
                .AddScoped<Func<Action, NavigationTask>>(provider => val => new NavigationTask(val, provider.GetService<IAppLoader>()))
                .AddScoped<Func<bool, SetupLoadingTask>>(provider => val => new SetupLoadingTask(provider.GetService<INavigationService>(), provider.GetService<IAppLoader>(), val))
                .AddScoped<Func<bool, FindLegacyProductTask>>(provider => val => new FindLegacyProductTask(provider.GetService<IProductLocator>(), provider.GetService<IConnectedAudioInfoManager>(), provider.GetService<IWirelessNetworkSetupManager>(), provider.GetService<INetworkPlatformAdapter>(), provider.GetService<IAppLoader>(), val));
        }
    }
}
