using System;

using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.Product.Configurations;

namespace OneApp.Core.Models.Product.Capability.ProductCapabilities {
	/// <summary>
	/// Capability set for the DH14 headphones: noise cancellation, transparency and spatial audio,
	/// automatic on/off and wear detection, one battery and no case. Anything not set here keeps the
	/// class default.
	/// </summary>
	public class Dh14Capabilities : Capabilities {
		public Dh14Capabilities()
			: base (new SoundCapabilities {
				SupportsTransparencyMode = true,
				SupportsAnc = true,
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
				SupportsWearDetection = true,
				SupportsAutomaticStandby = false,
				BatteryLevel = true,
				SupportsLeftRightBatteryStatus = false,
				SupportsWindNoiseReduction = (v => true),
				SupportsAdvancedSound = true,
				SupportsKeepAlive = (v => true),
				DoNotResumeOnOtaFromBackground = true,
				WaitForLostConnectionAfterSoftwareUpdate = false,
				CanUpdateCase = false,
				HasRandomUuid = true,
				BaldwinType = BaldwinProductTypesEnum.DH14,
				SupportsInAppPairing = InAppPairingType.NewBLEBonding,
				SupportsSyrotecBluetoothManagementPhaseI = v => true,
				SupportsSyrotecUiCustomisationActionOnProduct = (softwareVersion => true),
				SupportsAudioSourceInfo = true
			})
		{
		}

	}

}
