/*
 * Provides an ANC preset manager for a product with no presets. The reads pass an empty list or
 * the pair (0, 0) to DebugTask.ShouldNotBeCalledAsync, the writes pass false or nothing, and
 * Dispose has nothing to release.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableAncPresetManager : IProductAncPresetManager
{
    public UnavailableAncPresetManager()
    {
        CurrentDefaultPresetChanged?.Invoke(this, 0);
        CurrentInCallPresetChanged?.Invoke(this, 0);
    }

    public event EventHandler<int>? CurrentDefaultPresetChanged;
    public event EventHandler<int>? CurrentInCallPresetChanged;

    public void Dispose()
    {
    }

    public Task<List<int>> GetPresetsAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new List<int>());
    }

    public Task SetPresetsAsync(List<int> presets)
    {
        return DebugTask.ShouldNotBeCalledAsync();
    }

    /// <summary>
    /// The tuple's element names come from the return type, so (0, 0) gives preset index 0 for both
    /// the default slot and the in-call slot.
    /// </summary>
    public Task<(int CurrentDefaultPreset, int CurrentInCallPreset)> ReadCurrentPresetsAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync((0, 0));
    }

    public Task<bool> SetCurrentPresetAsync(int presetIndex)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
