namespace OneApp.Core.Models.Product.Gesture;

/// <summary>
/// Lock states for gesture controls, from unlocked through disabled to hidden and disabled.
/// </summary>
public enum GesturesControlLockStatus
{
	LockedNA,
	Unlocked,
	Locked,
	NotValidated,
	Disabled,
	HiddenAndDisabled,
	Unknown
}
