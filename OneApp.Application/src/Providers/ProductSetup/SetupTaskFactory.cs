/*
 * Every public method here hands back one setup step by asking ServiceHelper.GetService for a
 * single concrete task type, so callers can build a setup flow through ISetupTaskFactory without
 * knowing how steps are constructed. Most methods take no arguments and return the resolved task
 * exactly as GetService yields it. A few configure the task by writing properties such as
 * CheckFunc, SkipComponent, IsLate or UseMultiSpeakerNameLogic between resolution and return.
 * Three others pass a value into GetService itself: the navigation action, the legacy not-found
 * flag and the loading cancel flag. The class decides no ordering between steps; the caller
 * sequences the tasks it obtains.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Application.Providers.ProductSetup.Tasks.Account;
using OneApp.Application.Providers.ProductSetup.Tasks.Bluetooth;
using OneApp.Application.Providers.ProductSetup.Tasks.Cast;
using OneApp.Application.Providers.ProductSetup.Tasks.ConnectedSpeakers;
using OneApp.Application.Providers.ProductSetup.Tasks.China;
using OneApp.Application.Providers.ProductSetup.Tasks.Edge;
using OneApp.Application.Providers.ProductSetup.Tasks.Google;
using OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;
using OneApp.Application.Providers.ProductSetup.Tasks.TVStand;
using OneApp.Application.Services;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using System;
using OneApp.Application.Providers.ProductSetup.Tasks.Update;
using OneApp.Application.Providers.ProductSetup.Tasks.Setup;
using OneApp.Application.Providers.ProductSetup.Tasks.Name;
using OneApp.Application.Providers.ProductSetup.Tasks.Wifi;
using OneApp.Application.Providers.ProductSetup.Tasks.Sound;
using OneApp.Application.Providers.ProductSetup.Tasks.Players;
using OneApp.Application.Providers.ProductSetup.Tasks.Initialize;
using OneApp.Application.Providers.ProductSetup.Tasks.Legacy;
using OneApp.Application.Providers.ProductSetup.Tasks.Hotspot;
using OneApp.Application.Providers.ProductSetup.Tasks.Remote;
using OneApp.Application.Providers.ProductSetup.Tasks.VoiceAssistant;
using OneApp.Application.Providers.ProductSetup.Tasks.Misc;
using OneApp.Application.Providers.ProductSetup.Tasks.Navigation;
using OneApp.Application.Providers.ProductSetup.Tasks.Navigation.Software;
using OneApp.Application.Providers.ProductSetup.Tasks.PushMarketing;
using OneApp.Application.Providers.ProductSetup.Tasks.StereoPair;
using OneApp.Application.Providers.ProductSetup.Tasks.ListeningModes;
using OneApp.Application.Providers.ProductSetup.Tasks.ConnectedSpeakers;
using OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;
using OneApp.Application.Providers.ProductSetup.Tasks.TV;
using OneApp.Application.Providers.ProductSetup.Tasks.Location;
using OneApp.Application.Providers.ProductSetup.Tasks.puc;

namespace OneApp.Application.Providers.ProductSetup
{
    /// <summary>
    /// Factory behind ISetupTaskFactory. Each Create method resolves its step from the service
    /// container through ServiceHelper. Configurable steps get their options set on the resolved
    /// instance before it is returned. The factory holds no state of its own, so the container
    /// registrations decide whether a step is a fresh object or a shared one.
    /// </summary>
    public class SetupTaskFactory : ISetupTaskFactory
    {
        /// <summary>
        /// Resolves the step that decides whether the soft AP setup path is used.
        /// </summary>
        public DetermineIfSoftApSetupTask CreateDetermineSoftApSetupTask()
        {
            // Nothing is passed in here, so whatever the task uses to choose the soft AP path does
            // not come through this factory.
            return ServiceHelper.GetService<DetermineIfSoftApSetupTask>();
        }

        public GetUpdateAvailableInfoTask CreateGetUpdateAvailableInfoTask()
        {
            // A plain pass-through: the task comes back exactly as GetService yields it, with no
            // properties set. Every method in this class that takes no parameters follows this
            // pattern.
            return ServiceHelper.GetService<GetUpdateAvailableInfoTask>();
        }

        public ShouldPerformSoftwareUpdateTask CreateShouldPerformSoftwareUpdateTask()
        {
            // This is a separate type from GetUpdateAvailableInfoTask with its own registration,
            // so replacing one of them in the container leaves the other step unchanged.
            return ServiceHelper.GetService<ShouldPerformSoftwareUpdateTask>();
        }

        public AddToAccountTask CreateAddToAccountTask()
        {
            // No account or product data is supplied through this call, so the task has to reach
            // that data by some route other than this factory.
            return ServiceHelper.GetService<AddToAccountTask>();
        }

        public PopulateConnectedAudioProductTask CreatePopulateConnectedAudioProductTask()
        {
            // There are two populate types, this connected one and
            // PopulatePortableAudioProductTask further down. The caller picks one by calling the
            // matching method; the factory does not choose between them.
            return ServiceHelper.GetService<PopulateConnectedAudioProductTask>();
        }

        public CreateProductTask CreateCreateProductTask()
        {
            // The doubled "Create" comes from the task type being named CreateProductTask. This
            // method only resolves that task and does nothing beyond returning it.
            return ServiceHelper.GetService<CreateProductTask>();
        }

        public UpdateProductSoftwareTask CreateUpdateProductSoftwareTask()
        {
            // This method only resolves the update step. The factory passes it no target version
            // or product, so those inputs are not supplied here.
            return ServiceHelper.GetService<UpdateProductSoftwareTask>();
        }

        public PreCaseUpdateWarningTask CreatePreCaseUpdateWarningTask()
        {
            // From here through CreateSetCaseDFUModeTask, four distinct case-related types are
            // resolved, each with no arguments. The order in which they run is set by whoever
            // calls them, not by this class.
            return ServiceHelper.GetService<PreCaseUpdateWarningTask>();
        }

        public CaseAppFirmwareTask CreateCaseAppFirmwareTask()
        {
            return ServiceHelper.GetService<CaseAppFirmwareTask>();
        }

        public RegisterCaseAppFirmwareTask CreateRegisterCaseAppFirmwareTask()
        {
            // The registration step is a different type from CaseAppFirmwareTask, so either one
            // can be swapped in the container without touching the other.
            return ServiceHelper.GetService<RegisterCaseAppFirmwareTask>();
        }

        /// <summary>
        /// Resolves the step that puts the case into DFU mode ahead of the case firmware steps.
        /// </summary>
        public SetCaseDFUModeTask CreateSetCaseDFUModeTask()
        {
            return ServiceHelper.GetService<SetCaseDFUModeTask>();
        }

        public FinishSoftwareUpdateTask CreateFinishSoftwareUpdateTask()
        {
            // The factory does not link this task to UpdateProductSoftwareTask. Any hand-off of
            // state between the two steps happens outside this class.
            return ServiceHelper.GetService<FinishSoftwareUpdateTask>();
        }

        public SetCredentialsOnProductTask CreateSetCredentialsOnProductTask()
        {
            // This method and the Set...OnProduct methods after it take no values. Credentials,
            // cloud connection, radio service and log reporting settings are therefore not
            // supplied through this factory.
            return ServiceHelper.GetService<SetCredentialsOnProductTask>();
        }

        /// <summary>
        /// The method name leaves out "On", but the returned type is
        /// SetCloudConnectionOnProductTask.
        /// </summary>
        public SetCloudConnectionOnProductTask CreateSetCloudConnectionProductTask()
        {
            return ServiceHelper.GetService<SetCloudConnectionOnProductTask>();
        }

        public SetRadioServiceOnProductTask CreateSetRadioServiceOnProductTask()
        {
            return ServiceHelper.GetService<SetRadioServiceOnProductTask>();
        }

        public SetLogReportingOnProductTask CreateSetLogReportingOnProductTask()
        {
            return ServiceHelper.GetService<SetLogReportingOnProductTask>();
        }

        /// <summary>
        /// The multi-speaker flag is written to the resolved task before it is handed out, so the
        /// caller never sees it unset. If the container returns a shared instance, the most recent
        /// call decides the flag for every holder.
        /// </summary>
        public SetNameOnProductTask CreateSetNameOnProductTask(bool useMultiSpeakerNameLogic)
        {
            // The flag is assigned even when false. For example, CreateSetNameOnProductTask(false)
            // writes false explicitly, which replaces whatever value the task held when it was
            // resolved.
            var task = ServiceHelper.GetService<SetNameOnProductTask>();
            // Set after resolution rather than passed to GetService, so SetNameOnProductTask needs
            // no constructor argument for it.
            task.UseMultiSpeakerNameLogic = useMultiSpeakerNameLogic;
            return task;
        }

        public PopulatePortableAudioProductTask CreatePopulatePortableAudioProductTask()
        {
            // This is the portable counterpart of CreatePopulateConnectedAudioProductTask. The two
            // methods resolve different types, and neither falls back to the other.
            return ServiceHelper.GetService<PopulatePortableAudioProductTask>();
        }

        public DisconnectBlePortableAudioProductTask CreateDisconnectBlePortableAudioProductTask()
        {
            // The two BLE disconnect methods differ only in the type they resolve: the portable
            // variant here and the connected variant in the next method.
            return ServiceHelper.GetService<DisconnectBlePortableAudioProductTask>();
        }

        public DisconnectBleConnectedAudioProductTask CreateDisconnectBleConnectedAudioProductTask()
        {
            return ServiceHelper.GetService<DisconnectBleConnectedAudioProductTask>();
        }

        public AcceptChromecastTermsTask CreateAcceptChromecastTermsTask()
        {
            // Chromecast terms acceptance is its own type, separate from AcceptTermsOnProductTask,
            // which is resolved by CreateAcceptTermsOnProductTask later in this class.
            return ServiceHelper.GetService<AcceptChromecastTermsTask>();
        }

        /// <inheritdoc/>
        public SetWifiOnProductTask CreateSetWifiOnProductTask()
        {
            // No network name or password is passed here, so the Wi-Fi values this task applies
            // are not supplied by the factory.
            return ServiceHelper.GetService<SetWifiOnProductTask>();
        }

        public DiscoverProductAfterWifiTask CreateDiscoverProductAfterWifiTask()
        {
            // This is a separate type from SetWifiOnProductTask with its own registration. The
            // factory passes nothing from the Wi-Fi step to this discovery step.
            return ServiceHelper.GetService<DiscoverProductAfterWifiTask>();
        }

        public GetWifiListTask CreateGetWifiListTask()
        {
            // There are two list types, GetWifiListTask here and GetHotspotWifiListTask in the
            // next method. Which one a flow uses is not decided in this class.
            return ServiceHelper.GetService<GetWifiListTask>();
        }

        public GetHotspotWifiListTask CreateGetHotspotWifiListTask()
        {
            return ServiceHelper.GetService<GetHotspotWifiListTask>();
        }

        public GetHotspotFinderTask CreateGetHotspotFinderTask()
        {
            // The hotspot finder is resolved with no arguments, like the other hotspot-related
            // methods in this class.
            return ServiceHelper.GetService<GetHotspotFinderTask>();
        }

        /// <summary>
        /// Generic escape hatch for steps that have no dedicated method. TTask has no constraint,
        /// so any type the container can resolve is accepted, and a type that is not registered
        /// fails at the point of resolution.
        /// </summary>
        public TTask CreateTask<TTask>()
        {
            // For example, CreateTask<FindProductTask>() and CreateFindProductTask() both end in
            // GetService<FindProductTask>(). The generic form cannot set options, so
            // CreateTask<CheckCapabilityTask>() returns a task whose CheckFunc this factory has
            // not assigned.
            return ServiceHelper.GetService<TTask>();
        }

        /// <summary>
        /// The predicate runs against the product's Capabilities. skipComponent defaults to false,
        /// so the check step is shown unless a caller asks to skip it.
        /// </summary>
        public CheckCapabilityTask CreateCheckCapabilityTask(Func<Capabilities, bool> checkFunc, bool skipComponent = false)
        {
            // For example, CreateCheckCapabilityTask(c => c != null) leaves SkipComponent false.
            // Passing true as the second argument sets it on the same instance before return.
            var task = ServiceHelper.GetService<CheckCapabilityTask>();
            // Both options are assigned after resolution. A shared registration would let a later
            // call replace checkFunc and skipComponent for earlier holders.
            task.CheckFunc = checkFunc;
            task.SkipComponent = skipComponent;

            return task;
        }

        /// <summary>
        /// Same pattern as CreateCheckCapabilityTask, except that the predicate receives
        /// ProductSoftware instead of Capabilities.
        /// </summary>
        public CheckProductSoftwareTask CreateProductSoftwareTask(Func<ProductSoftware, bool> checkFunc, bool skipComponent = false)
        {
            // The method name drops "Check", but the type it resolves and returns is
            // CheckProductSoftwareTask.
            var task = ServiceHelper.GetService<CheckProductSoftwareTask>();
            // checkFunc is stored as given. A null predicate reaches the task unchanged.
            task.CheckFunc = checkFunc;
            task.SkipComponent = skipComponent;

            return task;
        }

        /// <inheritdoc/>
        public TryGetPreselectedWifiTask CreateTryGetPreselectedWifiTask()
        {
            // Whether a preselected network exists is left to the task. This method resolves it
            // without any network data.
            return ServiceHelper.GetService<TryGetPreselectedWifiTask>();
        }

        public FindProductTask CreateFindProductTask()
        {
            // Two discovery entry points sit next to each other: this general one and
            // CreateFindProductByIPAddressTask. The factory gives neither of them a product or an
            // address.
            return ServiceHelper.GetService<FindProductTask>();
        }

        /// <inheritdoc/>
        public FindProductByIPAddressTask CreateFindProductByIPAddressTask()
        {
            return ServiceHelper.GetService<FindProductByIPAddressTask>();
        }

        /// <inheritdoc/>
        public CheckDiscoveryMethodTask CreateCheckDiscoveryMethodTask()
        {
            // The discovery-method check is resolved without options, so any branching it drives
            // is defined inside the task, not chosen here.
            return ServiceHelper.GetService<CheckDiscoveryMethodTask>();
        }

        /// <inheritdoc/>
        public CheckSetupPreselectionTask CreateCheckSetupPreselection()
        {
            // The method name has no "Task" suffix, but its return type is
            // CheckSetupPreselectionTask.
            return ServiceHelper.GetService<CheckSetupPreselectionTask>();
        }

        /// <inheritdoc/>
        public AssetCheckerTask CreateAssetCheckerTask()
        {
            // The asset checker is resolved with no configuration, the same as the other methods
            // that take no parameters.
            return ServiceHelper.GetService<AssetCheckerTask>();
        }

        /// <inheritdoc/>
        public SkipCastTask CreateCheckSkipCastTask()
        {
            // The name says "CheckSkipCast" while the type is SkipCastTask.
            // CheckIfCastShouldBeRunTask, in the next method, is a different type with its own
            // registration.
            return ServiceHelper.GetService<SkipCastTask>();
        }

        public CheckIfCastShouldBeRunTask CreateCheckIfCastShouldBeRunTask()
        {
            return ServiceHelper.GetService<CheckIfCastShouldBeRunTask>();
        }

        public SkipIfNotInChinaTask CreateSkipIfNotInChinaTask()
        {
            // This region gate is resolved without a region value from the factory, so the task
            // obtains that value some other way.
            return ServiceHelper.GetService<SkipIfNotInChinaTask>();
        }

        /// <summary>
        /// The action is handed to ServiceHelper.GetService as an argument instead of being set as
        /// a property. NavigationTask therefore receives it at construction.
        /// </summary>
        public NavigationTask CreateNavigationTask(Action action)
        {
            // For example, CreateNavigationTask(() => { }) forwards that delegate to GetService. A
            // null action is forwarded unchanged, because this method does no check of its own.
            return ServiceHelper.GetService<NavigationTask>(action);
        }

        public NavigateToErrorPageTask CreateNavigateToErrorPageTask()
        {
            // Error, done and done-from-settings navigation are three separate types. Unlike
            // CreateNavigationTask, none of them receives an action through this factory.
            return ServiceHelper.GetService<NavigateToErrorPageTask>();
        }

        public DoneNavigationTask CreateDoneNavigationTask()
        {
            return ServiceHelper.GetService<DoneNavigationTask>();
        }

        public DoneSettingsNavigationTask CreateDoneSettingsNavigationTask()
        {
            return ServiceHelper.GetService<DoneSettingsNavigationTask>();
        }

        /// <inheritdoc/>
        public GetSoundDspFiltersTask CreateGetSoundDspFiltersTask()
        {
            // Getting the DSP filters and setting one on the product are separate steps. The
            // factory carries no chosen filter between them, so the selection passes from one to
            // the other outside this class.
            return ServiceHelper.GetService<GetSoundDspFiltersTask>();
        }

        /// <inheritdoc/>
        public SetSoundDspFilterOnProductTask CreateSetSoundDspFilterOnProductTask()
        {
            return ServiceHelper.GetService<SetSoundDspFilterOnProductTask>();
        }

        public DiscoverProductTypeTask CreateDiscoverProductTypeTask()
        {
            // Product-type discovery has matching check and failure steps, resolved by
            // CreateCheckTypeDiscoveryTask and CreateFailedTypeDiscoveryTask, each as its own
            // type.
            return ServiceHelper.GetService<DiscoverProductTypeTask>();
        }

        /// <summary>
        /// All three flags default to false. The early Bluetooth check and the late one resolve the
        /// same task type and differ only in these settings.
        /// </summary>
        public CheckBluetoothPairingTask CreateCheckBluetoothPairingTask(bool isInitialBluetoothCheck = false, bool isLate = false, bool shouldSkipPlatformCheck = false)
        {
            // For example, CreateCheckBluetoothPairingTask(isLate: true) sets IsLate to true and
            // writes false to IsInitialBluetoothCheck and ShouldSkipPlatformCheck.
            var task = ServiceHelper.GetService<CheckBluetoothPairingTask>();
            // The flags are written one after another on the same instance before it is returned.
            // Callers must not rely on values from an earlier call persisting.
            task.IsInitialBluetoothCheck = isInitialBluetoothCheck;
            task.IsLate = isLate;
            task.ShouldSkipPlatformCheck = shouldSkipPlatformCheck;
            return task;
        }

        public SetColorTask CreateSetColorTask()
        {
            // Setting a color and listing colors are separate types. GetMultipartColorListTask and
            // SetColorAutomaticallyTask, further down, are two more color-related types.
            return ServiceHelper.GetService<SetColorTask>();
        }

        public GetColorListTask CreateGetColorListTask()
        {
            return ServiceHelper.GetService<GetColorListTask>();
        }

        /// <summary>
        /// Returns CheckIfRenameShouldBeRunTask. The naming step is skipped or run according to
        /// that task, not according to this method name.
        /// </summary>
        public CheckIfRenameShouldBeRunTask CreateSkipNameTask()
        {
            return ServiceHelper.GetService<CheckIfRenameShouldBeRunTask>();
        }

        /// <summary>
        /// Returns CheckIfSpatialInteractionsSetupShouldBeRunTask; the skip decision belongs to
        /// that task.
        /// </summary>
        public CheckIfSpatialInteractionsSetupShouldBeRunTask CreateSkipSpatialInteractionsSetupTask()
        {
            return ServiceHelper.GetService<CheckIfSpatialInteractionsSetupShouldBeRunTask>();
        }

        /// <inheritdoc/>
        public AbortSetupNavigationTask CreateAbortSetupNavigationTask()
        {
            // Abort navigation is resolved like the other navigation steps, with no arguments and
            // no action.
            return ServiceHelper.GetService<AbortSetupNavigationTask>();
        }

        /// <inheritdoc/>
        public UpdateBluetoothProductSoftwareTask CreateUpdateBluetoothProductSoftwareTask()
        {
            // Updating and downgrading Bluetooth product software are resolved as separate types.
            // The factory passes a target version to neither.
            return ServiceHelper.GetService<UpdateBluetoothProductSoftwareTask>();
        }

        public DowngradeBluetoothProductSoftwareTask CreateDowngradeBluetoothProductSoftwareTask()
        {
            return ServiceHelper.GetService<DowngradeBluetoothProductSoftwareTask>();
        }

        /// <inheritdoc/>
        public ReconnectAfterRebootTask CreateReconnectAfterRebootTask()
        {
            // The reconnect step is resolved without product or timing data from this factory.
            return ServiceHelper.GetService<ReconnectAfterRebootTask>();
        }

        public GetDirectionalSoundValuesTask CreateGetDirectionalSoundValuesTask()
        {
            // Reading directional sound values and setting directional sound are separate types.
            // Any value chosen in between travels outside this class.
            return ServiceHelper.GetService<GetDirectionalSoundValuesTask>();
        }

        public SetDirectionalSoundTask CreateSetDirectionalSoundTask()
        {
            return ServiceHelper.GetService<SetDirectionalSoundTask>();
        }

        public CheckRelationshipTask CreateCheckRelationShipTask()
        {
            // The method name capitalises "Ship", while the type it resolves is
            // CheckRelationshipTask.
            return ServiceHelper.GetService<CheckRelationshipTask>();
        }

        /// <summary>
        /// throwsOnNotFound is forwarded to the container as an argument, so FindLegacyProductTask
        /// gets it when it is created.
        /// </summary>
        public FindLegacyProductTask CreateFindLegacyProductTask(bool throwsOnNotFound, int discoveryCycles = 15)
        {
            // Only throwsOnNotFound is forwarded to GetService here.
            return ServiceHelper.GetService<FindLegacyProductTask>(throwsOnNotFound);
        }

        public CheckShouldConnectToHotspotTask CreateCheckShouldConnectToHotspotTask()
        {
            // The hotspot connection check is resolved with no arguments, separately from
            // CheckSupportsHotspotTask further down.
            return ServiceHelper.GetService<CheckShouldConnectToHotspotTask>();
        }

        public LightsTask CreateLightsTask()
        {
            return ServiceHelper.GetService<LightsTask>();
        }

        public GetMultipartColorListTask CreateGetMultipartColorListTask()
        {
            return ServiceHelper.GetService<GetMultipartColorListTask>();
        }

        public DetermineRoomCompensationTask CreateDetermineRoomCompensationTask()
        {
            // The room compensation decision is one type.
            // CreateDetermineSpeakersForRoomCompensationTask and
            // CreateSaveListeningPositionRoomCompensationTask resolve the related speaker and save
            // steps as types of their own.
            return ServiceHelper.GetService<DetermineRoomCompensationTask>();
        }

        public AskSkipShapeDesignTask CreateAskSkipShapeDesignTask()
        {
            // The five shape methods, starting here, resolve ask-skip, skip-if-configured, load
            // design, load configuration and configuration-completed as separate types. Their run
            // order is chosen by the caller.
            return ServiceHelper.GetService<AskSkipShapeDesignTask>();
        }

        public SkipIfShapeAlreadyConfiguredTask CreateSkipIfShapeAlreadyConfiguredTask()
        {
            return ServiceHelper.GetService<SkipIfShapeAlreadyConfiguredTask>();
        }

        public LoadShapeDesignTask CreateLoadShapeDesignTask()
        {
            return ServiceHelper.GetService<LoadShapeDesignTask>();
        }

        public LoadShapeConfigurationTask CreateLoadShapeConfigurationTask()
        {
            return ServiceHelper.GetService<LoadShapeConfigurationTask>();
        }

        public ShapeConfigurationCompletedTask CreateShapeConfigurationCompletedTask()
        {
            return ServiceHelper.GetService<ShapeConfigurationCompletedTask>();
        }

        public FinalUICheckTask CreateFinalUICheckTask()
        {
            // The final UI check is resolved with no arguments. What it inspects is defined by the
            // task.
            return ServiceHelper.GetService<FinalUICheckTask>();
        }

        /// <summary>
        /// cancelable is forwarded to GetService as a construction argument. The default false
        /// gives a loading step without cancel.
        /// </summary>
        public SetupLoadingTask CreateSetupLoadingTask(bool cancelable = false)
        {
            // For example, CreateSetupLoadingTask() and CreateSetupLoadingTask(false) forward the
            // same argument to GetService, and CreateSetupLoadingTask(true) differs only in that
            // value.
            return ServiceHelper.GetService<SetupLoadingTask>(cancelable);
        }

        public StartLoadingTask CreateStartLoadingTask()
        {
            // StartLoadingTask takes no cancelable flag, unlike SetupLoadingTask in the method
            // just above.
            return ServiceHelper.GetService<StartLoadingTask>();
        }

        public SetRemoteProductTask CreateSetRemoteProductTask()
        {
            return ServiceHelper.GetService<SetRemoteProductTask>();
        }

        public SetColorAutomaticallyTask CreateSetColorAutomaticallyTask()
        {
            // This is separate from SetColorTask, so a flow that wants automatic coloring calls
            // this method instead of the manual one.
            return ServiceHelper.GetService<SetColorAutomaticallyTask>();
        }

        public NavigateToGoogleHomeTask CreateNavigateToGoogleHomeTask()
        {
            // Google Home navigation and voice assistant navigation, in the next method, are
            // distinct types with separate registrations.
            return ServiceHelper.GetService<NavigateToGoogleHomeTask>();
        }

        /// <inheritdoc />
        public NavigateToVoiceAssistantTask CreateNavigateToVoiceAssistantTask()
        {
            return ServiceHelper.GetService<NavigateToVoiceAssistantTask>();
        }

        public CheckGoogleSetupTask CreateCheckGoogleSetupTask()
        {
            // Google setup checks and voice assistant setup checks are also separate types. The
            // factory sets neither of them up to consult the other.
            return ServiceHelper.GetService<CheckGoogleSetupTask>();
        }

        public CheckVoiceAssistantSetupTask CreateCheckVoiceAssistantSetupTask()
        {
            return ServiceHelper.GetService<CheckVoiceAssistantSetupTask>();
        }

        public GetVoiceAssistantDataTask CreateGetVoiceAssistantDataTask()
        {
            // The voice assistant data step is resolved with no arguments, so the data it fetches
            // is not selected by this factory.
            return ServiceHelper.GetService<GetVoiceAssistantDataTask>();
        }

        public SetSetupFlagOnProductTask CreateSetSetupFlagOnProductTask()
        {
            // The setup flag step and the terms step, in the next method, are resolved separately
            // and passed nothing.
            return ServiceHelper.GetService<SetSetupFlagOnProductTask>();
        }

        public AcceptTermsOnProductTask CreateAcceptTermsOnProductTask()
        {
            return ServiceHelper.GetService<AcceptTermsOnProductTask>();
        }

        public FailedWifiTask CreateFailedWifiTask()
        {
            // Wi-Fi failure, check, go-to and wrong-password steps are four separate types. None
            // of them receives an error or result through this factory.
            return ServiceHelper.GetService<FailedWifiTask>();
        }

        /// <inheritdoc />
        public CheckWifiTask CreateCheckWifiTask()
        {
            return ServiceHelper.GetService<CheckWifiTask>();
        }

        /// <inheritdoc />
        public CheckGoToWifiTask CreateCheckGoToWifiTask()
        {
            return ServiceHelper.GetService<CheckGoToWifiTask>();
        }

        /// <inheritdoc />
        public CheckWrongPasswordTask CreateCheckWrongPasswordTask()
        {
            return ServiceHelper.GetService<CheckWrongPasswordTask>();
        }

        public FailedTypeDiscoveryTask CreateFailedTypeDiscoveryTask()
        {
            // The type-discovery failure step pairs with CheckTypeDiscoveryTask, which the next
            // method resolves as a different type.
            return ServiceHelper.GetService<FailedTypeDiscoveryTask>();
        }

        /// <inheritdoc/>
        public CheckTypeDiscoveryTask CreateCheckTypeDiscoveryTask()
        {
            return ServiceHelper.GetService<CheckTypeDiscoveryTask>();
        }

        /// <inheritdoc/>
        public CheckSupportsHotspotTask CreateCheckSupportsHotspotTask()
        {
            // The hotspot support check is resolved without product data from this factory.
            return ServiceHelper.GetService<CheckSupportsHotspotTask>();
        }

        /// <summary>
        /// Despite the method name, this returns PreUpdateWarningTask. Callers get the generic
        /// pre-update warning step.
        /// </summary>
        public PreUpdateWarningTask CreateCheckIfBothSidesShouldBeKeptTurnedOnTask()
        {
            return ServiceHelper.GetService<PreUpdateWarningTask>();
        }

        public GoToSoftwareUpdateTask CreateGoToSoftwareUpdateTask()
        {
            // Going to software update from setup and going to it from settings are two separately
            // registered types. Each method returns only its own type.
            return ServiceHelper.GetService<GoToSoftwareUpdateTask>();
        }

        public GoToFromSettingsSoftwareUpdateTask CreateGoToFromSettingsSoftwareUpdateTask()
        {
            return ServiceHelper.GetService<GoToFromSettingsSoftwareUpdateTask>();
        }

        public CheckChooseVoiceAssistantLanguageTask CreateCheckChooseVoiceAssistantLanguageTask()
        {
            // Checking whether a voice assistant language must be chosen and setting that
            // language, in CreateSetVoiceAssistantLanguageTask, are separate types.
            return ServiceHelper.GetService<CheckChooseVoiceAssistantLanguageTask>();
        }

        public IsInAppPairingSupportedTask CreateIsInAppPairingSupportedTask()
        {
            // The support check and the pairing step itself are not configured here. The skip and
            // pre-pairing check methods that follow differ from them by getting IsLate.
            return ServiceHelper.GetService<IsInAppPairingSupportedTask>();
        }

        public InAppPairingTask CreateInAppPairingTask()
        {
            return ServiceHelper.GetService<InAppPairingTask>();
        }

        /// <summary>
        /// isLate is the only option and defaults to false, so the early placement in the flow is
        /// the default.
        /// </summary>
        public SkipInAppPairingTask CreateSkipInAppPairingTask(bool isLate = false)
        {
            // For example, CreateSkipInAppPairingTask(true) sets IsLate to true. Called without an
            // argument, this method still writes false explicitly instead of leaving the task's
            // own value.
            var task = ServiceHelper.GetService<SkipInAppPairingTask>();
            task.IsLate = isLate;
            return task;
        }

        /// <summary>
        /// Mirrors CreateSkipInAppPairingTask: the same isLate flag is set on the resolved instance
        /// before return.
        /// </summary>
        public CheckPreInAppPairingTask CreateCheckPreInAppPairingTask(bool isLate = false)
        {
            // A flow that uses the late placement for both in-app pairing checks has to pass true
            // to this method and to CreateSkipInAppPairingTask separately.
            var task = ServiceHelper.GetService<CheckPreInAppPairingTask>();
            task.IsLate = isLate;
            return task;
        }

        public SetVoiceAssistantLanguageTask CreateSetVoiceAssistantLanguageTask()
        {
            return ServiceHelper.GetService<SetVoiceAssistantLanguageTask>();
        }

        public PushPermissionTask CreatePushPermissionTask()
        {
            // The push permission prompt and the decision on whether to show push marketing
            // permissions, in the next method, are separate types.
            return ServiceHelper.GetService<PushPermissionTask>();
        }

        public DetermineShouldSeePushMarketingPermissionsTask CreateDetermineShouldSeePushMarketingPermissionsTask()
        {
            return ServiceHelper.GetService<DetermineShouldSeePushMarketingPermissionsTask>();
        }

        /// <summary>
        /// Returns RetrieveProductsForRemoteTask; keep the method name as it is, because callers
        /// bind to it.
        /// </summary>
        public RetrieveProductsForRemoteTask CreateRetreiveProductsForRemoteTask()
        {
            return ServiceHelper.GetService<RetrieveProductsForRemoteTask>();
        }

        public DetermineProductOrientationTask CreateDetermineProductOrientationTask()
        {
            // The orientation step is resolved with no arguments, so the orientation is not passed
            // in through this factory.
            return ServiceHelper.GetService<DetermineProductOrientationTask>();
        }

        public FromSettingsTask CreateFromSettingsTask()
        {
            // The settings-origin step is resolved like every other step here. Nothing marks the
            // caller as coming from settings except what the task itself determines.
            return ServiceHelper.GetService<FromSettingsTask>();
        }

        /// <summary>
        /// Resolves DetermineWirelessPowerLinkTask; the method name is kept as it stands for
        /// callers.
        /// </summary>
        public DetermineWirelessPowerLinkTask CreateDeterminWirelessPowerLinkTask()
        {
            return ServiceHelper.GetService<DetermineWirelessPowerLinkTask>();
        }

        public DetermineStereoPairTask CreateDetermineStereoPairTask()
        {
            // The plain stereo pair decision and its DPL variant are distinct types, each resolved
            // with no arguments.
            return ServiceHelper.GetService<DetermineStereoPairTask>();
        }

        public DetermineStereoPairDPLTask CreateDetermineStereoPairDPLTask()
        {
            return ServiceHelper.GetService<DetermineStereoPairDPLTask>();
        }

        /// <summary>
        /// Creates the stereo pair itself. The DPL variant below is a separate type with its own
        /// registration.
        /// </summary>
        public CreateStereoPairTask CreateStereoPairTask()
        {
            return ServiceHelper.GetService<CreateStereoPairTask>();
        }

        public CreateStereoPairDPLTask CreateStereoPairDPLTask()
        {
            return ServiceHelper.GetService<CreateStereoPairDPLTask>();
        }

        public PlaySoundAsStereoPairTask CreatePlaySoundAsStereoPairTask()
        {
            // Playing a sound as a stereo pair is separate from creating the pair. The factory
            // hands no pair object from one step to the other.
            return ServiceHelper.GetService<PlaySoundAsStereoPairTask>();
        }

        /// <summary>
        /// Resolves SyncPairSettingsTask for settings sync within a pair.
        /// </summary>
        public SyncPairSettingsTask CreateSyncPairSettings()
        {
            return ServiceHelper.GetService<SyncPairSettingsTask>();
        }

        /// <summary>
        /// Resolves SetDefaultListeningModeTask.
        /// </summary>
        public SetDefaultListeningModeTask CreateSetDefaultListeningMode()
        {
            return ServiceHelper.GetService<SetDefaultListeningModeTask>();
        }

        /// <summary>
        /// Returns the stereo-pair variant, CreateListeningModesForStereoPairTask, not the initial
        /// listening-modes task.
        /// </summary>
        public CreateListeningModesForStereoPairTask CreateListeningModes()
        {
            return ServiceHelper.GetService<CreateListeningModesForStereoPairTask>();
        }

        public CreateInitialListeningModesTask CreateInitialListeningModesTask()
        {
            // This is the initial listening modes type. It has its own registration, separate from
            // the one behind CreateListeningModes.
            return ServiceHelper.GetService<CreateInitialListeningModesTask>();
        }

        public DetermineStereoPairNavigationTask CreateDetermineStereoPairNavigationTask()
        {
            // Stereo pair navigation, and the Digital Power Link decision in the next method, are
            // two more separately registered stereo pair types.
            return ServiceHelper.GetService<DetermineStereoPairNavigationTask>();
        }

        public DetermineStereoPairUsingDigitalPowerLinkTask CreateDetermineStereoPairUsingDigitalPowerLinkTask()
        {
            return ServiceHelper.GetService<DetermineStereoPairUsingDigitalPowerLinkTask>();
        }

        public AddPairedProductTask CreateAddPairedProductTask()
        {
            // Adding the paired product is resolved without the product, so the pair's members are
            // not supplied by this factory.
            return ServiceHelper.GetService<AddPairedProductTask>();
        }

        public CheckFinalSetupTask CreateCheckFinalSetupTask()
        {
            // The final setup check is distinct from FinalUICheckTask, which is resolved earlier
            // by CreateFinalUICheckTask.
            return ServiceHelper.GetService<CheckFinalSetupTask>();
        }

        public CheckForClassicsAdapterTask CreateCheckForClassicsAdapterTask()
        {
            return ServiceHelper.GetService<CheckForClassicsAdapterTask>();
        }

        public CheckIfRalvinexConnectShapeTask CreateCheckIfRalvinexConnectShapeTask()
        {
            // Both the classics adapter check and this shape check are resolved with no arguments.
            return ServiceHelper.GetService<CheckIfRalvinexConnectShapeTask>();
        }

        /// <summary>
        /// The method name says "PowerLink", but it resolves SearchForWisaInBackgroundTask.
        /// </summary>
        public SearchForWisaInBackgroundTask CreateSearchForWisaPowerLinkInBackgroundTask()
        {
            return ServiceHelper.GetService<SearchForWisaInBackgroundTask>();
        }

        public ConnectWisaMozartProductsTask CreateConnectWisaMozartProductsTask()
        {
            // The three Wisa methods starting here resolve connect, remove-unwanted and
            // output-configuration steps as separate types. None of them receives a product list
            // from the factory.
            return ServiceHelper.GetService<ConnectWisaMozartProductsTask>();
        }

        public RemoveUnwantedWisaProductsTask CreateRemoveUnwantedWisaProductsTask()
        {
            return ServiceHelper.GetService<RemoveUnwantedWisaProductsTask>();
        }

        public WisaOutputConfigurationTask CreateWisaOutputConfigurationTask()
        {
            return ServiceHelper.GetService<WisaOutputConfigurationTask>();
        }

        public UpdateConfiguredSetupOnCloudTask CreateUpdateConfiguredSetupOnCloudTask()
        {
            // The cloud update of the configured setup is resolved with no arguments, so what it
            // sends is not passed in here.
            return ServiceHelper.GetService<UpdateConfiguredSetupOnCloudTask>();
        }

        public SaveListeningPositionOptimizationTask CreateSaveListeningPositionOptimizationTask()
        {
            return ServiceHelper.GetService<SaveListeningPositionOptimizationTask>();
        }

        public CheckStandConnectedTask CreateCheckStandConnectedTask()
        {
            // The stand methods from here on each resolve their own check or decision type. The
            // caller combines them; this class does not.
            return ServiceHelper.GetService<CheckStandConnectedTask>();
        }

        public CheckStandTypeIsFloorTask CreateCheckStandTypeIsFloorTask()
        {
            return ServiceHelper.GetService<CheckStandTypeIsFloorTask>();
        }

        public CheckStandTypeIsMountTask CreateCheckStandTypeIsMountTask()
        {
            return ServiceHelper.GetService<CheckStandTypeIsMountTask>();
        }

        public CheckForExternalSpeakersTask CreateCheckForExternalSpeakersTask()
        {
            return ServiceHelper.GetService<CheckForExternalSpeakersTask>();
        }

        public DetermineStandConfigTask CreateDetermineStandConfigTask()
        {
            return ServiceHelper.GetService<DetermineStandConfigTask>();
        }

        public SetStandByPositionTask CreateSetStandByPositionTask()
        {
            return ServiceHelper.GetService<SetStandByPositionTask>();
        }

        public CheckStandTypeIsMountTask CreateDetermineStandTypeNavigationTask()
        {
            // This resolves CheckStandTypeIsMountTask, the same type
            // CreateCheckStandTypeIsMountTask resolves, so a change to that one registration
            // affects both methods.
            return ServiceHelper.GetService<CheckStandTypeIsMountTask>();
        }

        public CheckStandTypeIsFloorTask CreateDetermineFloorStandNavigationTask()
        {
            // This resolves CheckStandTypeIsFloorTask, the same type
            // CreateCheckStandTypeIsFloorTask resolves, so both methods share that registration.
            return ServiceHelper.GetService<CheckStandTypeIsFloorTask>();
        }

        public CheckStandPositionTask CreateCheckStandPositionTask()
        {
            return ServiceHelper.GetService<CheckStandPositionTask>();
        }

        public GetListeningPositionStandPositionTask CreateGetListeningPositionStandPositionTask()
        {
            // The stand position check, in the method above, and this listening-position stand
            // lookup are different types.
            return ServiceHelper.GetService<GetListeningPositionStandPositionTask>();
        }

        public SaveListeningPositionNameTask CreateSaveListeningPositionNameTask()
        {
            // Saving the listening position name, saving recalibration and preparing a room sense
            // rerun are three separate types, each resolved without data.
            return ServiceHelper.GetService<SaveListeningPositionNameTask>();
        }

        public SaveRecalibrationTask CreateSaveRecalibrationTask()
        {
            return ServiceHelper.GetService<SaveRecalibrationTask>();
        }

        public PrepareForRerunRoomSenseTask CreatePrepareForRerunRoomSenseTask()
        {
            return ServiceHelper.GetService<PrepareForRerunRoomSenseTask>();
        }

        public DetermineSpeakersForRoomCompensationTask CreateDetermineSpeakersForRoomCompensationTask()
        {
            return ServiceHelper.GetService<DetermineSpeakersForRoomCompensationTask>();
        }

        /// <summary>
        /// Returns the task that decides whether the connected-speakers welcome component is
        /// skipped.
        /// </summary>
        public DetermineSkipConnectedSpeakersWelcomeComponentTask CreateSkipConnectedSpeakerWelcomeComponent()
        {
            return ServiceHelper.GetService<DetermineSkipConnectedSpeakersWelcomeComponentTask>();
        }

        public ShouldShowRoleAssignmentErrorTask CreateShouldShowRoleAssignmentErrorTask()
        {
            // The role assignment error check is resolved with no arguments, like the Power Link
            // done navigation check that follows.
            return ServiceHelper.GetService<ShouldShowRoleAssignmentErrorTask>();
        }

        public CheckPowerLinkDoneNavigationTask CreateCheckPowerLinkDoneNavigationTask()
        {
            return ServiceHelper.GetService<CheckPowerLinkDoneNavigationTask>();
        }

        public ShouldShowPUCIntroTask CreateShouldShowPUCIntroTask()
        {
            // The four PUC-related methods starting here resolve intro, tutorial, done and
            // selection steps as separate types.
            return ServiceHelper.GetService<ShouldShowPUCIntroTask>();
        }

        public ShouldShowTutorialPlacePUCTask CreateShouldShowTutorialPlacePUCTask()
        {
            return ServiceHelper.GetService<ShouldShowTutorialPlacePUCTask>();
        }

        public PUCDoneTask CreatePUCDoneTask()
        {
            return ServiceHelper.GetService<PUCDoneTask>();
        }

        public PerformPucSelectionTask CreatePerformPucSelectionTask()
        {
            return ServiceHelper.GetService<PerformPucSelectionTask>();
        }

        public ShouldShowBrandProtectionTask CreateShouldShowBrandProtectionTask()
        {
            // The brand protection check is resolved without product data from this factory.
            return ServiceHelper.GetService<ShouldShowBrandProtectionTask>();
        }

        public DetermineDirectivityIncludedSpeakersTask CreateDetermineDirectivityIncludedSpeakersTask()
        {
            // Directivity speaker selection and the latency decision, in the next method, are
            // separate types.
            return ServiceHelper.GetService<DetermineDirectivityIncludedSpeakersTask>();
        }

        public DetermineZaldelioLatencyTask CreateDetermineZaldelioLatencyTask()
        {
            return ServiceHelper.GetService<DetermineZaldelioLatencyTask>();
        }

        public ListeningPositionManualCreationSetupTask CreateListeningPositionManualCreationSetupTask()
        {
            // Manual listening position creation, speaker-group determination and speaker-group
            // saving are three types resolved separately, each with no arguments.
            return ServiceHelper.GetService<ListeningPositionManualCreationSetupTask>();
        }

        public DetermineSpeakersInSpeakerGroupForManualTask CreateDetermineSpeakersInSpeakerGroupForManualTask()
        {
            return ServiceHelper.GetService<DetermineSpeakersInSpeakerGroupForManualTask>();
        }

        public SaveSpeakerGroupForManualTask CreateSaveSpeakerGroupForManualTask()
        {
            return ServiceHelper.GetService<SaveSpeakerGroupForManualTask>();
        }

        public ModularShouldPairRemoteTask CreateModularShouldPairRemoteTask()
        {
            // Both modular decisions, remote pairing here and TV setup next, are resolved without
            // options.
            return ServiceHelper.GetService<ModularShouldPairRemoteTask>();
        }

        public ModularShouldInitTVSetup CreateModularShouldInitTVSetup()
        {
            return ServiceHelper.GetService<ModularShouldInitTVSetup>();
        }

        public SetRegionOnProductTask CreateSetRegionOnProductTask()
        {
            // The region step receives no region value through this factory.
            return ServiceHelper.GetService<SetRegionOnProductTask>();
        }

        public SaveListeningPositionRoomCompensationTask CreateSaveListeningPositionRoomCompensationTask()
        {
            // Saving room compensation, setting its placement on product info and skipping when no
            // placement change was requested are separate types.
            return ServiceHelper.GetService<SaveListeningPositionRoomCompensationTask>();
        }

        public SetRoomCompensationPlacementOnProductInfoTask CreateSetRoomCompensationPlacementOnProductInfoTask()
        {
            return ServiceHelper.GetService<SetRoomCompensationPlacementOnProductInfoTask>();
        }

        public SkipIfChangePlacementIsNotRequestedTask CreateSkipIfChangePlacementIsNotRequestedTask()
        {
            return ServiceHelper.GetService<SkipIfChangePlacementIsNotRequestedTask>();
        }

        public SetProductOnLocationTask CreateSetProductOnLocationTask()
        {
            // The location step is resolved without a location, so the target location is not
            // chosen here.
            return ServiceHelper.GetService<SetProductOnLocationTask>();
        }

        public ContinueChromecast2FlowTask CreateContinueChromecast2FlowTask()
        {
            // Continuing the Chromecast 2 flow is its own type, distinct from
            // AcceptChromecastTermsTask.
            return ServiceHelper.GetService<ContinueChromecast2FlowTask>();
        }

        public ShouldShowPowerLinkLeftRightChannelTask CreateShouldShowPowerLinkLeftRightChannelTask()
        {
            // The left/right channel check for Power Link is resolved with no arguments.
            return ServiceHelper.GetService<ShouldShowPowerLinkLeftRightChannelTask>();
        }

        /// <summary>
        /// Resolves StartBackgroundUpdateIfSupportedTask; the support check belongs to that task.
        /// </summary>
        public StartBackgroundUpdateIfSupportedTask CreateStartBackgroundUpdateIfSupportedTask()
        {
            return ServiceHelper.GetService<StartBackgroundUpdateIfSupportedTask>();
        }

        public CheckIfNavigateToModularTask CreateCheckIfNavigateToModularTask()
        {
            // The modular navigation check is resolved like the other checks, with nothing passed
            // in.
            return ServiceHelper.GetService<CheckIfNavigateToModularTask>();
        }

        public BackgroundCheckPortableAudioUpdateTask CreateBackgroundCheckPortableAudioUpdateTask()
        {
            // The background and foreground portable update checks are two separate types. The
            // factory neither starts nor chooses either one; the caller picks by calling the
            // matching method.
            return ServiceHelper.GetService<BackgroundCheckPortableAudioUpdateTask>();
        }

        public ForegroundCheckPortableAudioUpdateTask CreateForegroundCheckPortableAudioUpdateTask()
        {
            return ServiceHelper.GetService<ForegroundCheckPortableAudioUpdateTask>();
        }
    }
}
