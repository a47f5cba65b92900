namespace OneApp.Core.Models.Product.RoomCompensation;

public enum RoomCompensationState
{
	/// <summary>
	/// Init is 0, so an unset state reads as Init.
	/// </summary>
	Init,
	Preparing,
	Measuring,
	Measured,
	Failed,
	Complete,
	Analyzing,
	ApplicationFailed,
	Available,
	Calculation,
	Finished,
	Initialized,
	MeasurementRunning,
	OutputSuccessfullyUpdated,
	Ready,
	Running,
	Start,
	Success,
	Validating
}
