namespace OneApp.Core.Models.Product.RoomCompensation;

public enum AdvancedRoomCompensationState
{
	/// <summary>
	/// Success is 0, so an unset state reads as Success.
	/// </summary>
	Success,
	MicSwitchOff,
	MicMuted,
	NoMicrophone,
	InternalError,
	TooMuchNoise,
	MeasurementFailed,
	Error,
	ErrorMicrophones,
	ErrorMicrophonesOff,
	ExternalMicrophoneMissing,
	InputsMuted,
	MeasurementFailedAudioDropouts,
	MeasurementFailedMicBlocked,
	MeasurementFailedMicMuted,
	MeasurementFailedMissingMicrophone,
	MeasurementFailedNoisyEnvironment,
	MeasurementFailedNounknownError,
	MicrophoneOff,
	MicrophoneSuspended,
	MicrophoneToggledOff,
	MicrophoneUnavailable,
	NoSoundFailure,
	NoisyEnvironment,
	NotStarted,
	SpeakerMeasurementFailed,
	Unavailable,
	// The product's word for a run that went well (MozartRoomCompensationManager), which the pages compare with Success.
	RoomCompensationOk = Success
}
