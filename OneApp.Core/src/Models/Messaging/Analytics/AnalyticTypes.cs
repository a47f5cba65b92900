/*
 * Analytics event kinds, numbered from zero in declaration order, with some members given
 * different serialized text. Serializers that honour EnumMember write its Value instead of the
 * member name, while unmarked members serialize as their names. The last three members alias
 * earlier ones, so there are fewer distinct values than names.
 */
using System.Runtime.Serialization;

namespace OneApp.Core.Models.Messaging.Analytics
{
	public enum AnalyticTypes
	{
		SignOut,
		SignIn,
		Register,
		ForgotPassword,
		DeezerAuthenticationFailed,
		CloudRequestEvent,
		ChargingCaseSoftwareUpdate,
		ExtendedWarranty,
		/// <summary>
		/// A serializer that honours EnumMember writes this member as "GVASetup", so renaming the
		/// member keeps that text, but changing Value changes it.
		/// </summary>
		[EnumMember(Value = "GVASetup")]
		GvaSetup,
		Impersonation,
		MozartWrongProductionTimeStamp,
		NetRadioPortableAnalyticsMessage,
		OneTouch,
		PresetSelected,
		GlobalException,
		NotificationCenter,
		RemoteControl,
		AppFirmwareUpdate,
		ViewLoaded,
		Transparency,
		StereoPairing,
		StartUp,
		DefaultMappingChanged,
		SetupStarted,
		RemoteSourcesAnalytics,
		AppSupportSubmit,
		AppSupportSubmitProductSpecific,
		[EnumMember(Value = "Expanding-Add")]
		ExpandingAdd,
		AddedSpeaker,
		RemovedSpeaker,
		CreateListeningPosition,
		DeleteListeningPosition,
		ModifyListeningPosition,
		DuplicateListeningPosition,
		ChangedListeningPosition,
		ProductAdded,
		ProductRemoved,
		ProductMoved,
		HomeCreated,
		HomeDeleted,
		HomeProductsAdded,
		HomeProductsRemoved,
		HomeProductsReordered,
		Play,
		Pause,
		PlayNext,
		PlayPrevious,
		[EnumMember(Value = "IntroductionSheetHomes_Shown")]
		IntroductionSheetHomesShown,
		[EnumMember(Value = "IntroductionSheet_LongPress_Shown")]
		IntroductionSheetLongPressShown,
		[EnumMember(Value = "EIntroductionSheetNewHomeScreenExperience_Shown")]
		IntroductionSheetNewHomeScreenExperienceShown,
		[EnumMember(Value = "IntroductionSheetDigitalPowerLink_Shown")]
		IntroductionSheetDigitalPowerLinkShown,
		[EnumMember(Value = "EnteringTIDALCampaign")]
		EnteringTidalCampaign,
		AccountCreatedFromCampaign,
		UserLoggedInSuccessfully,
		AddedContentToFavourites,
		[EnumMember(Value = "StreamingServiceSwitchedToTIDAL")]
		StreamingServiceSwitchedToTidal,
		[EnumMember(Value = "PRILATORPlaylistPlaybackStarted")]
		PrilatorPlaylistPlaybackStarted,
		UserNavigatedToSearchPage,
		AudioSourceTapped,
		BackgroundSoftwareUpdate,
		BatteryChargeLimitChanged,
		BluetoothPairing,
		BleConnectSuccess,
		ConnectedAudioStereoPair,
		FriendlyName,
		[EnumMember(Value = "PlayPauseOnOffAKAWearDetection")]
		PlayPauseOnOffAkaWearDetection,
		GenericControlAnalytics,
		PlaybackStarted,
		ProductAddedFailed,
		ProductAddedToAccount,
		ProductRemovedFromAccount,
		ProductRemoval,
		RoomCompenensation,
		SetupFinished,
		SoftwareUpdatePortableAudio,
		SpatialAudio,
		SpeakerPosition,
		Standby,
		StandbyOnOff,
		VoiceAssistantSetupPortable,
		XBoxPairing,
		MozartAlarm,
		NetRadioBrowse,
		CustomiseHeadsetGesture,
		AutomaticOnOff,
		ProductGuide,
		PushNotification,
		SpatialCalls,
		CreatedListeningMode,
		DeletedListeningMode,
		EditListeningMode,
		/// <summary>
		/// The serialized text for these two members contains a space and shares no spelling with
		/// the member names, so searching event data by member name will not find them.
		/// </summary>
		[EnumMember(Value = "FSS button")]
		FlexibleSweetSpotPressFeatureButton,
		[EnumMember(Value = "FSS calibration")]
		FlexibleSweetSpotTriggerCalibration,
		AccountCreatedTroughCampaign,
		AddedSpeakerToMyHomeEvent,
		AppProductRemoved,
		Crash,
		DigitalPowerLinkIntroductionSheetShownCount,
		ExpandDone,
		HomesIntroductionSheetShownCount,
		LongPressIntroductionSheetShownCount,
		NewHomeScreenIntroductionSheetShownCount,
		ProductFeature,
		Registration,
		RemovedSpeakerEvent,
		SignedIn,
		SignedOut,
		Source,
		TelemetryPPRequestTooLargeForV1,
		/// <summary>
		/// These aliases add no values; EnteringTIDALCampaign equals EnteringTidalCampaign, which
		/// is 51. A member appended after them would get 55 plus one, which is 56 and collides with
		/// PrilatorPlaylistPlaybackStarted. ToString on an aliased value may return either name.
		/// </summary>
		EnteringTIDALCampaign = EnteringTidalCampaign,
		PRILATORPlaylistPlaybackStarted = PrilatorPlaylistPlaybackStarted,
		StreamingServiceSwitchedToTIDAL = StreamingServiceSwitchedToTidal
	}
}
