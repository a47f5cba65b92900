using OneApp.Core.Models.Product.Gesture;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Lock-level view of gestures, separate from IProductGestureConfigManager, which handles
/// per-gesture action mappings.
/// </summary>
public interface IProductGestureManager
{
	/// <summary>
	/// Builds the gesture list for display. Unlike the other members it takes no control argument,
	/// so it reflects every gesture the attached product reports.
	/// </summary>
	Task<List<GestureModel>> CreateListOfGesturesAsync();

	/// <summary>
	/// Sets lock status for control. Maps To Commandlist/ChangeLockStatus
	/// </summary>
	Task<bool> SetLockStatusForControlAsync(GesturesGroupControlOption control, bool isUnlocked);

	/// <summary>
	/// Gets number of all gestures states as string. Maps To Commandlist/ GetLockStatuses
	/// </summary>
	Task<string> GetAmountOfLocksStatesAsFriendlyTextAsync();

	/// <summary>
	/// Checks if every lock in attachedproduct is disabled. Maps To Commandlist/ GetLockStatuses
	/// </summary>
	Task<bool> AreAllGesturesDisabledAsync();
}
