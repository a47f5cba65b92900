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
	MeasurementFailed
}
