using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Services;
using System;

namespace OneApp.Core.Models.Product.Capability
{
    /// <summary>
    /// Capabilities of portable audio products
    /// </summary>
    public class PortableAudioCapabilities
    {
        /// <summary>
        /// Does the app need to be foreground for OTA actions (such as start, reset, cancel), in order to avoid silently failing
        /// </summary>
        public bool DoNotResumeOnOtaFromBackground
        {
            get;
            set;
        }

        /// <summary>
        /// Does the product support one-touch functionality (right/left/both gestures)?
        /// </summary>
        public bool SupportsOneTouchShakeAndDoubleTap
        {
            get;
            set;
        }

        /// <summary>
        /// Does the product support one-touch functionality (right/left/both gestures)?
        /// </summary>
        public bool SupportsOneTouch
        {
            get;
            set;
        }

        /// <summary>
        /// Does the product support voice control?
        /// </summary>
        public bool SupportsVoiceControl
        {
            get;
            set;
        }

        /// <summary>
        /// Does the product support GVA?
        /// </summary>
        public bool SupportsVoiceAssistant
        {
            get;
            set;
        }
        /// <summary>
        /// Does the product support tone touch version v2?
        /// </summary>
        public bool SupportsToneTouchV2
        {
            get;
            set;
        }

        /// <summary>
        /// Does the product support Battery level
        /// </summary>
        public bool BatteryLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Does the product support Stereo Pairing using older algo v1
        /// </summary>
        public bool SupportsStereoPairingAkaTrueWireless
        {
            get;
            set;
        }

        /// <summary>
        /// Does the product support Connect and features
        /// </summary>
        public bool SupportsConnectFeatures
        {
            get;
            set;
        }

        /// <summary>
        /// FeaturesActiveFrom property defines different levels/packaging of product specific features
        ///as well as responsibilities for each level requested by chapters:
        ///Has Zero-day, Software Verification, Argos, upgrade path and other features. 
        /// </summary>
        public FeaturesActiveFrom FeaturesActiveFrom
        {
            get;
            set;
        }

        /// <summary>
        /// Does the product support autonomous ANC level
        /// </summary>
        public bool SupportsAlwaysOn
        {
            get;
            set;
        }
        /// <summary>
        /// Does the product support Advanced Sound limiting?
        /// </summary>
        public ToneTouchLimiting ToneTouchLimiting
        {
            get;
            set;
        }
        public ToneTouchPresets[] ToneTouchPresets
        {
            get;
            set;
        }
        public BaldwinProductTypesEnum BaldwinType
        {
            get;
            set;
        }

        /// <summary>
        /// Does the product support Automatic standby
        /// </summary>
        public bool SupportsAutomaticStandby
        {
            get;
            set;
        }

        /// <summary>
        /// Does the product support left and right battery status.
        /// </summary>
        public bool SupportsLeftRightBatteryStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Settable only inside this assembly, so product configurations in the same assembly can
        /// set it in an object initializer while outside code can only read it.
        /// </summary>
        public bool BothSidesMustBeTurnedOnToUpdate { get; internal set; }

        public bool HasPreUpdateWarningPage { get; internal set; }

        /// <summary>
        /// Will the product change BLE UUID for advertising
        /// </summary>
        public bool HasRandomUuid
        {
            get;
            set;
        }
        public bool MustPollBatteryLevel { get; set; }
        
        /// <summary>
        /// Does product support some settings until GVA has downloaded the locale settings.
        /// </summary>
        public bool SupportsVoiceAssistantLocale { get; set; }

        /// <summary>
        /// Does the product support in App Pairing
        /// </summary>
        public InAppPairingType SupportsInAppPairing { get; set; }

        /// <summary>
        /// Does the product support Multi-Level ANC
        /// </summary>
        public bool MultiLevelTransparency { get; set; }

        /// <summary>
        /// Does the product support the new (OTA R2) OTA service
        /// </summary>
        public bool UseNewOtaService { get; set; }

        /// <summary>
        /// Does the product support Google "Proof of Ownership"
        /// </summary>
        public bool SupportsPlayProofOfOwnership { get; set; }

        /// <summary>
        /// Supports changing the gesture assignments on the product
        /// </summary>
        public bool SupportsGestureCustomisation { get; set; }

        public bool AdvertisesAsBaldwin { get; set; } 

        /// <summary>
        /// Does the product support GVA ready?
        /// </summary>
        public bool SupportsReadyForGoogleAssistant { get; set; }

        /// <summary>
        /// Does the product support Wireless charging?
        /// </summary>
        public bool SupportsWirelessCharging { get; set; }

        /// <summary>
        /// Does the product support Wear detection?
        /// </summary>
        public bool SupportsWearDetection { get; set; }

        /// <summary>
        /// Does the product support Clever Case?
        /// </summary>
        public bool HasCleverCase { get; set; }

        /// <summary>
        /// Does the product show the fully charged text when charging (E8 3rd gen?)
        /// </summary>
        public bool ShouldHideFullyChargedTextWhenCharging { get; set; }

        /// <summary>
        /// Does the product support audio source info?
        /// </summary>
        public bool SupportsAudioSourceInfo { get; set; }

        /// <summary>
        /// Does the product support peripherals being swapped?
        /// </summary>
        public bool CanSwapCase { get; set; }
        public bool CanSwapEarbuds { get; set; }

        /// <summary>
        /// Returns true if this product supports to update Case (E8 3rd gen)
        /// </summary>
        public bool CanUpdateCase { get; set; }

        /// <summary>
        /// Does the product support Combined OTAs?
        /// </summary>
        public bool SupportsCombinedOTA { get; set; }

        public bool ShowCaseUpdateWarning { get; set; }

        public bool HasEqualizerPresetsOnProduct { get; set; }

        /// <summary>
        /// Does the product support XBOX features
        /// </summary>
        public bool SupportsXbox { get; set; }

        public bool HasMicrophoneButtonJustForShow { get; set; }

        /// <summary>
        /// The default delegates return false for every version, so a product only gains this
        /// feature when its configuration assigns a version check; a null assignment would make
        /// callers throw when invoking it.
        /// </summary>
        public Func<Version, bool> SupportsProximitySensors { get; set; } = (v => false);

        public bool SupportsPlayPromptsConfiguration { get; set; }

        /// <summary>
        /// Defines what playGroup the product is in (Dr A.I. vs Dave).
        /// </summary>
        public PlayProductTypesEnum PlayType { get; set; } = PlayProductTypesEnum.Unknown;

        public bool SupportsPlayPanicLogs { get; set; }

        public bool SupportsMLPeformanceMonitor { get; set; }

        public bool SupportsAdvancedSound { get; set; }

        public bool SupportsWindNoiseForDebugOnly { get; set; }

        public bool SupportsAutoOnOff { get; set; }

        /// <summary>
        /// Version-gated capability: callers pass the product's software version and the delegate
        /// decides, so one configuration can cover firmware before and after the feature shipped.
        /// </summary>
        public Func<Version, bool> SupportsChargingLimit { get; set; } = (v => false);

        /// <summary>
        /// These three default to true, so a configuration has to opt out explicitly, for example
        /// by setting WaitForLostConnectionAfterSoftwareUpdate to false.
        /// </summary>
        public bool SupportsStartPairing { get; set; } = true;

        public bool WaitForLostConnectionAfterSoftwareUpdate { get; set; } = true;

        public bool SupportsUpdateInSetup { get; set; } = true;

        public Func<Version, bool> SupportsWindNoiseReduction { get; set; } = (v => false);

        /// <summary>
        /// BM-11008 Testware shows all peripheral devices connected,  including when they are disconnected, also these entries can't
        /// be cleared. BM-12621 OneApp must only display entries for devices connected and remove all other connected devices entries
        /// unless they are shown by testware.
        /// </summary>
        public Func<Version, bool> SupportsDevicePeripheralsHistory { get; set; } = (v => false);
        public Func<Version, bool> SupportsOneEarbudOperation { get; set; } = (v => false);
        public Func<Version, bool> CanCustomiseGestures { get; set; } = (v => false);
        public Func<Version, bool> CanLockGestures { get; set; } = (v => false);

        public Func<System.Version, bool> SupportsBackgroundUpdate { get; set; } = (v => false);
        
        public Func<Version, bool> SupportsKeepAlive { get; set; } = (v => false);
        public Func<Version, bool> HasZeroDayUpdate { get; set; } = (v => false);
        
        public Func<Version, bool> SupportAutoOnOffTimerCustomisation { get; set; } = (v => false);

        public Func<Version, bool> SupportsSyrotecBluetoothManagementPhaseI { get; set; } = (v => false);
        public Func<Version, bool> SupportsSyrotecUiCustomisationActionOnProduct { get; set; } = (v => false);
        public Func<System.Version, bool> HasPreZeroDayUpdate { get; set; } = (v => false);
        public Func<System.Version, bool> SupportsEarbudsPlacement { get; set; } = (v => false);

        /// <summary>
        /// Unlike the version-gated members, these take the whole ProductInfo, so the decision may
        /// depend on more than the software version.
        /// </summary>
        public Func<ProductInfo, bool> SupportsAncPresets { get; set; } = (mod => false);
        /// <summary>
        /// Will the product report battery minutes remaining (in SmartMedia) until depleted.
        /// </summary>
        public Func<ProductInfo, bool> SupportsBatteryRemainingTime { get; set; } = (mod => false);
		public Func<System.Version, bool> SupportsVoiceLanguage { get; set; } = (v => false);
		public Func<System.Version, bool> SupportsAmountOfVoicePrompt { get; set; } = (v => false);

		/// <summary>
		/// Default upper bound on the product name length offered for renaming; configurations that
		/// do not set it get 18.
		/// </summary>
		public int MaxNameLength { get; set; } = 18;

        public PortableAudioCapabilities()
        {
        }             

    }
}
