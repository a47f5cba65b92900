namespace OneApp.Core.Models.Product.RoomCompensation;

public enum RoomCompensationProcessState
{
	Initial,
	InitialComplete,
	Complete,
	IdleAndEmpty,
	Preparing,
	MeassuringRoom,
	CrunchingMeassurements,
	ResettingWave,
	MoveWaveBackToComplete,
	ErrorMicrophoneOff,
	ErrorTooMuchBackgroundNoize,
	ErrorPlacementFlat,
	ErrorPowerLinkIsActive,
	ErrorMicSignalMissing,
	/// <summary>
	/// Cancelled (14) sits among error states, so no value range covers only errors.
	/// </summary>
	Cancelled,
	ErrorUnsuccessful,
	ErrorDuringProcess,
	ErrorUnknown,
	ErrorTimedOut,
	ErrorProductNoCharging
}
