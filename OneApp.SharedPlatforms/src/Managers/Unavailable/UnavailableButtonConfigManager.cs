/*
 * Fills the gesture and button configuration interface for a product with no configurable
 * controls. Every method ignores its CancellationToken and passes a placeholder to
 * DebugTask.ShouldNotBeCalledAsync. List and map queries get empty collections, and every change
 * and state query gets false. The slider, near-tap and auto-off reads get fixed values, and the
 * supported-action query gets null. No state is kept, so a set followed by a get does not reflect
 * the change.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Core.Models.Product.Power;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableButtonConfigManager : IProductGestureConfigManager
{
    public Task<List<GestureAction>> GetAvailableActionsAsync(CancellationToken token = default)
    {
        return DebugTask.ShouldNotBeCalledAsync(new List<GestureAction>());
    }

    public Task<List<GestureMapping>> GetButtonMappingsAsync(CancellationToken token = default)
    {
        return DebugTask.ShouldNotBeCalledAsync(new List<GestureMapping>());
    }

    /// <summary>
    /// The dictionary key is a value tuple of component, context and gesture type, so each
    /// combination maps to at most one action.
    /// </summary>
    public Task<Dictionary<(GestureComponent, GestureContext, GestureType), GestureAction>> GetGestureMappingsAsync(CancellationToken token = default)
    {
        return DebugTask.ShouldNotBeCalledAsync(new Dictionary<(GestureComponent, GestureContext, GestureType), GestureAction>());
    }

    public Task<bool> SetButtonMappingAsync(GestureMapping mapping, CancellationToken token = default)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<GestureAction> GetSliderActionAsync(CancellationToken token = default)
    {
        // VolumeSlider is a fixed placeholder, not a value read from a device.
        return DebugTask.ShouldNotBeCalledAsync(GestureAction.VolumeSlider);
    }

    public Task<bool> SetSliderActionAsync(GestureAction? action, CancellationToken token = default)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> ResetMappingsAsync(CancellationToken token = default)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> IsTouchDiskGestureDisabledAsync(SideEnum side, CancellationToken token = default)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> SetTouchDiskStateAsync(SideEnum side, bool status, CancellationToken token = default)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> IsForcePressDisabledAsync(SideEnum side, CancellationToken token = default)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> SetForcePressStateAsync(SideEnum? side, bool enabled, CancellationToken token = default)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<NearTapDetectionSetting> GetNearTapDetectionStateAsync(CancellationToken token = default)
    {
        // NearTapDetectionSetting.On is the fallback here, while the touch disk and force press
        // state queries fall back to false.
        return DebugTask.ShouldNotBeCalledAsync(NearTapDetectionSetting.On);
    }

    public Task<bool> SetNearTapDetectionStateAsync(NearTapDetectionSetting setting, CancellationToken token = default)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<List<GestureAction>?> GetSupportedActionForGestureAsync(GestureComponent component, GestureContext context, GestureType gesture, CancellationToken token = default)
    {
        // The cast gives the null a type, so the generic argument can be inferred as
        // List<GestureAction>; the nullable return type allows the null.
        return DebugTask.ShouldNotBeCalledAsync(null as List<GestureAction>);
    }

    public Task<AutoOnOffTimerValues> GetAutoOnOffTimerAsync(CancellationToken token = default)
    {
        // Always falls back to AutoOnOffTimerValues.Off, whatever value was passed to
        // SetAutoOnOffTimerAsync.
        return DebugTask.ShouldNotBeCalledAsync(AutoOnOffTimerValues.Off);
    }

    public Task<bool> SetAutoOnOffTimerAsync(AutoOnOffTimerValues value, CancellationToken token = default)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
