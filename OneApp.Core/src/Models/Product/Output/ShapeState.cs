namespace OneApp.Core.Models.Product.Output;

/// <summary>
/// Output states, from not used through firmware update and initialising to ready.
/// </summary>
public enum ShapeState
{
	NotUsed,
	UpdatingFirmware,
	Initializing,
	ErrorHardwareConfig,
	Ready
}
