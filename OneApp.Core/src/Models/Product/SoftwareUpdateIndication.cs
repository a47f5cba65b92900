namespace OneApp.Core.Models.Product;

/// <summary>
/// How update progress is shown. EstimatedTime is 5, a value of its own, not EstimatedTimeLeft (1).
/// </summary>
public enum SoftwareUpdateIndication
{
	Percentage,
	EstimatedTimeLeft,
	None,
	Direct,
	SoftwareUpdateAvailable,
	NONE = None,
	EstimatedTime = 5
}
