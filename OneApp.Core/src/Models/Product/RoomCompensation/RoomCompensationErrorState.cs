namespace OneApp.Core.Models.Product.RoomCompensation;

/// <summary>
/// The reasons a room compensation measurement can fail, such as background noise or a muted
/// microphone.
/// </summary>
public enum RoomCompensationErrorState
{
	BackgroundNoise,
	NoSoundFromMic,
	ProcessError,
	MicSignalMissing,
	InternalError,
	MeasurementError,
	MicrophoneMuted,
	NoisyEnvironment
}
