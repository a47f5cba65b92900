/*
 * Lists the kinds of action a product can perform or be given, such as standby, tone, radio,
 * volume or cast.
 */
namespace OneApp.Core.Models.Product.Action;

public enum ActionType
{
	Standby,
	Tone,
	Radio,
	SourcePreset,
	DeezerFlow,
	ActivateSource,
	PlayQueue,
	ButtonShortPress,
	AllStandby,
	TouchToJoin,
	Fallback,
	Volume,
	Stop,
	TriggerContent,
	SpeakerGroup,
	ListeningMode,
	Stand,
	SourceGain,
	SoundProfile,
	ApplySoundProfile,
	StopTone,
	MotorizedStand,
	VolumeFallBack,
	Cast,
	/// <summary>
	/// Alias of ButtonShortPress, so both names hold the value 7 and compare equal.
	/// </summary>
	ShortButtonPress = ButtonShortPress
}
