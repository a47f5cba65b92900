namespace OneApp.Core.Models.Product.RoomCompensation;

/// <summary>
/// Measurement progress states, with several alias names such as Success for Done and Failed for
/// Error.
/// </summary>
public enum RoomCompensationStateValueState
{
	NotStarted,
	Running,
	Done,
	Error,
	Stopped,
	Unavailable,
	Completed = Done,
	Success = Done,
	Failed = Error,
	MeasurementInProgress = Running,
	Before = NotStarted
}
