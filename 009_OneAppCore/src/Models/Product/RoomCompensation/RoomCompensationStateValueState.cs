namespace OneApp.Core.Models.Product.RoomCompensation;

public enum RoomCompensationStateValueState
{
	NotStarted,
	Running,
	Done,
	Error,
	/// <summary>
	/// Stopped (4) is a separate value from Error (3).
	/// </summary>
	Stopped,
	Before,
	Completed,
	Failed,
	MeasurementInProgress,
	Success,
	Unavailable
}
