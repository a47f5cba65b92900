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
	Calculation,
	Finished,
	Initialized,
	MeasurementRunning,
	Ready,
	Running,
	Success = Complete,
	// The names the Dratedex room compensation manager gives the product's states.
	Analyzing = Measuring,
	ApplicationFailed = Failed,
	Available = Init,
	OutputSuccessfullyUpdated = Complete,
	Start = Preparing,
	Validating = Measured
}
