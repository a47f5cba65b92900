/*
 * Defines the fixed capability profile for the DE16 product. It builds six capability objects
 * (sound, setup, type, BNR, DranoLor and portable audio) and passes them to the base Capabilities
 * constructor. Most flags are constants. Version-dependent features are lambdas that take the
 * product's software version and compare it with a threshold, so their answer comes from calling
 * them with that version, not from reading a flag.
 */
using System;

using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.Product.Configurations;

namespace OneApp.Core.Models.Product.Capability.ProductCapabilities {
	/// <summary>
	/// Holds no state of its own; every value lives in the objects handed to the base class.
	/// </summary>
	public class De16Capabilities : Capabilities {
		/// <summary>
		/// Properties not set here keep the defaults declared on their classes; for example,
		/// SupportsStartPairing and SupportsUpdateInSetup stay true and MaxNameLength stays 18.
		/// Thresholds use System.Version ordering: on 1.2.1, HasPreZeroDayUpdate and
		/// SupportsEarbudsPlacement (1.1.4 and up) return true, but HasZeroDayUpdate and
		/// SupportsBackgroundUpdate (1.2.2 and up) return false, and charging limit needs 0.93.0.
		/// Internal setters such as BothSidesMustBeTurnedOnToUpdate can be assigned here because
		/// this class is in the same assembly.
		/// </summary>
		public De16Capabilities()
			: base (new SoundCapabilities {
				SupportsTransparencyMode = false,
                SupportsAnc = false,
                SupportsSpatialAudioCallsSettings = true,
                SupportsSpatialAudio = true,
                SupportsCallSettings = true,
				SupportsToneTouchPinch = false
			},
			new SetupCapabilities {
				SupportsCast = false,
                SupportsSoftwareUpdateFromApp = false,
                SupportsColorPicker = false,
				SupportsTutorial = true,
				SupportsTutorialFTS = true,
                AllowBleSetup = true,
                RequiresDeviceAuthenticity = true,
                SupportsFoundInHomeView = true
			},
			new TypeCapabilities {
				SupportsBaldwin = true,
				SupportsSyrotec = true,
				FastpairDisconnectBaldwin = true,
				HasBatteryHealth = (info => true),
				HasTemperatureReadOut = (info => false),
				SupportsTroubleShooting = true,
                SupportsVoicePrompts = false,
                SupportsBluetoothDeviceManagement = false,
                SupportsSensorDiagnostics = true,
                SupportsSyrotecWearDetection = true,
                SupportsNPSFeedbackInApp = true
			},
			new BnrCapabilities {
				SupportsBnr = false,
				SupportsMute = false,
				SupportsStandby = false,
				SupportsStandbyAll = false,
				BnrSupportsAssigningRegion = false,
				ShouldAssignServiceCredentials = false,
				SupportsWebSettings = false,
                HasScrollableConfigurationWeb = false,
                ShouldUpdateTermsAndConditions = false
			},
            new DranoLorCapabilities {
                SupportsDeezer = false,
                SupportsTuneIn = false,
                SupportsSpotifyConnect = false,
            },
			new PortableAudioCapabilities {
                SupportsAutoOnOff = true,
				SupportsWearDetection = false,
				SupportsAutomaticStandby = false,
                SupportAutoOnOffTimerCustomisation = (softwareVersion => false),
				BatteryLevel = true,
				SupportsLeftRightBatteryStatus = true,
				SupportsChargingLimit = (v => v >= new Version("0.93.0")),
				SupportsWindNoiseReduction = (v => false),
                SupportsWindNoiseForDebugOnly = true,
				SupportsMLPeformanceMonitor = true,
                SupportsAdvancedSound = true,
				SupportsKeepAlive = (v => true),
                DoNotResumeOnOtaFromBackground = true,
				WaitForLostConnectionAfterSoftwareUpdate = false,
                CanUpdateCase = true,
                HasZeroDayUpdate = (softwareVersion => softwareVersion >= new Version(1, 2, 2)),
                SupportsBackgroundUpdate = (softwareVersion => softwareVersion >= new Version(1, 2, 2)),
				SupportsCombinedOTA = true,
				BothSidesMustBeTurnedOnToUpdate = true,
				HasRandomUuid = true,
				BaldwinType = BaldwinProductTypesEnum.DE16,
                SupportsInAppPairing = InAppPairingType.NewBLEBonding,
                SupportsSyrotecBluetoothManagementPhaseI = v => true,
                SupportsSyrotecUiCustomisationActionOnProduct = (softwareVersion => true),
                SupportsAudioSourceInfo = true,
                HasPreZeroDayUpdate = (softwareVersion => softwareVersion >= new Version(1, 1, 4)),
                SupportsEarbudsPlacement = (softwareVersion => softwareVersion >= new Version(1, 1, 4))

            })
		{
		}

    }

}
