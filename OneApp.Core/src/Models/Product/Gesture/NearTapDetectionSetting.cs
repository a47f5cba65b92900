namespace OneApp.Core.Models.Product.Gesture;

/// <summary>
/// Settings for the mode and sensitivity of near tap detection.
/// </summary>
public enum NearTapDetectionSetting
{
	None,
	Off,
	Light,
	Default,
	EarbudOnly,
	Automatic,
	Disabled,
	EarbudNearTapOnly,
	High,
	Large,
	Normal,
	On,
	StandBy,
	Unknown
}
