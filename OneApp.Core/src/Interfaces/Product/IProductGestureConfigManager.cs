using OneApp.Core.Models.Product.Gesture;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Represents the configuration manager for product gestures.
/// </summary>
public interface IProductGestureConfigManager
{
	// Finds all available actions within the system
	// maps to commandlist/listavailableactions
	Task<List<GestureAction>> GetAvailableActionsAsync(CancellationToken token = default);

	// Retrieves button mappings from a device. Maps to commandlist/getbuttonmapping
	Task<List<GestureMapping>> GetButtonMappingsAsync(CancellationToken token = default);

	// Gets the current gestures mappings maps to commandlist/getgestures
	Task<Dictionary<(GestureComponent Component, GestureContext Context, GestureType Gesture), GestureAction>> GetGestureMappingsAsync(CancellationToken token = default);

	// Sets a button mapping maps to commandlist/setbuttonmapping
	Task<bool> SetButtonMappingAsync(GestureMapping mapping, CancellationToken token = default);

	// Gets the current slider action
	Task<GestureAction> GetSliderActionAsync(CancellationToken token = default);

	// Sets the slider action
	Task<bool> SetSliderActionAsync(GestureAction? action, CancellationToken token = default);

	// Resets the mappings to default values
	Task<bool> ResetMappingsAsync(CancellationToken token = default);

	// If attached touch disk can be used for adjusting settings using gestures
	Task<bool> IsTouchDiskGestureDisabledAsync(SideEnum side, CancellationToken token = default);

	// Enables or disables gestures for touch disk
	Task<bool> SetTouchDiskStateAsync(SideEnum side, bool enabled, CancellationToken token = default);

	// If pressing touch disk lights up the otherside of speaker
	Task<bool> IsForcePressDisabledAsync(SideEnum side, CancellationToken token = default);

	// Enables or disables pressing touch disk activating lights on other side
	Task<bool> SetForcePressStateAsync(SideEnum? side, bool enabled, CancellationToken token = default);

	// Settings for near-tap sensors maps to commandlist/get-neartap-sensing & commandlist/set-neartap-sensing
	Task<NearTapDetectionSetting> GetNearTapDetectionStateAsync(CancellationToken token = default);

	// Set if near-tap functionality is enabled or disabled
	Task<bool> SetNearTapDetectionStateAsync(NearTapDetectionSetting setting, CancellationToken token = default);

	/// <summary>
	/// Lists the actions the speaker accepts for one component, context and gesture combination,
	/// the same triple that keys the dictionary from GetGestureMappingsAsync. Use it to limit
	/// choices before calling SetButtonMappingAsync.
	/// </summary>
	Task<List<GestureAction>> GetSupportedActionForGestureAsync(GestureComponent component, GestureContext context, GestureType gesture, CancellationToken token = default);
}
