namespace OneApp.Core.Models.Product.RoomCompensation;

/// <summary>
/// States of a measurement step. Completed aliases Done.
/// </summary>
public enum RoomCompensationCurrentMeasurementState
{
	Started,
	Done,
	LastDone,
	Error,
	Completed = Done
}
