namespace OneApp.Mozart
{
	using System = global::System;

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
	internal enum MozartActionButtonName
	{
		[System.Text.Json.Serialization.JsonStringEnumMemberName("preset1")]
		Preset1 = 0,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("preset2")]
		Preset2 = 1,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("preset3")]
		Preset3 = 2,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("preset4")]
		Preset4 = 3,
	}

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
	internal enum MozartActionType
	{
		[System.Text.Json.Serialization.JsonStringEnumMemberName("standby")]
		Standby = 0,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("tone")]
		Tone = 1,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("radio")]
		Radio = 2,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("sourcePreset")]
		SourcePreset = 3,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("deezerFlow")]
		DeezerFlow = 4,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("activateSource")]
		ActivateSource = 5,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("playQueue")]
		PlayQueue = 6,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("buttonShortPress")]
		ButtonShortPress = 7,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("allStandby")]
		AllStandby = 8,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("touchToJoin")]
		TouchToJoin = 9,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("fallback")]
		Fallback = 10,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("volume")]
		Volume = 11,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("stop")]
		Stop = 12,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("triggerContent")]
		TriggerContent = 13,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("speakerGroup")]
		SpeakerGroup = 14,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("listeningMode")]
		ListeningMode = 15,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("stand")]
		Stand = 16,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("sourceGain")]
		SourceGain = 17,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("soundProfile")]
		SoundProfile = 18,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("wingsPosition")]
		WingsPosition = 19,
	}

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
	internal enum MozartAnonymous
	{
		[System.Text.Json.Serialization.JsonStringEnumMemberName("music")]
		Music = 0,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("movie")]
		Movie = 1,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("tv")]
		Tv = 2,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("hdmi")]
		Hdmi = 3,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("app")]
		App = 4,
	}

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
	internal enum MozartBatteryStateState
	{
		[System.Text.Json.Serialization.JsonStringEnumMemberName("BatteryFull")]
		BatteryFull = 0,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("BatteryMedium")]
		BatteryMedium = 1,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("BatteryLow")]
		BatteryLow = 2,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("BatteryVeryLow")]
		BatteryVeryLow = 3,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("Charging")]
		Charging = 4,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("ChargingInputError")]
		ChargingInputError = 5,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("ChargingDischargedError")]
		ChargingDischargedError = 6,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("ChargingTemperatureError")]
		ChargingTemperatureError = 7,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("ChargingBatteryError")]
		ChargingBatteryError = 8,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("BatteryNotPresent")]
		BatteryNotPresent = 9,
	}

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
	internal enum MozartRalvinexShapeStatusState
	{
		[System.Text.Json.Serialization.JsonStringEnumMemberName("notUsed")]
		NotUsed = 0,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("updatingFirmware")]
		UpdatingFirmware = 1,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("initializing")]
		Initializing = 2,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("errorHardwareConfig")]
		ErrorHardwareConfig = 3,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("ready")]
		Ready = 4,
	}

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
	internal enum MozartDranolorClockStateState
	{
		[System.Text.Json.Serialization.JsonStringEnumMemberName("initializing")]
		Initializing = 0,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("faulty")]
		Faulty = 1,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("disabled")]
		Disabled = 2,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("listening")]
		Listening = 3,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("preMaster")]
		PreMaster = 4,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("master")]
		Master = 5,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("passive")]
		Passive = 6,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("uncalibrated")]
		Uncalibrated = 7,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("slave")]
		Slave = 8,
	}

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.1.0 (NJsonSchema v11.5.1.0 (Newtonsoft.Json v13.0.0.0))")]
	internal enum MozartDranolorExperienceCategory
	{
		[System.Text.Json.Serialization.JsonStringEnumMemberName("TV")]
		TV = 0,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("RADIO")]
		RADIO = 1,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("MUSIC")]
		MUSIC = 2,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("MEDIA")]
		MEDIA = 3,

		[System.Text.Json.Serialization.JsonStringEnumMemberName("UNKNOWN")]
		UNKNOWN = 4,
	}
}
