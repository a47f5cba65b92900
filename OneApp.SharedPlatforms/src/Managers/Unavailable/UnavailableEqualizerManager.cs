/*
 * Placeholder for the equalizer: the value getter passes an empty list, the preset getter passes
 * null and the setter passes false to DebugTask.ShouldNotBeCalledAsync.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Equalizer;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableEqualizerManager : IProductEqualizerManager
{
    public event EventHandler<EqualizerChangedEvent> EqualizerChanged;

    public Task<List<int>?> GetEqualizerValuesAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new List<int>());
    }

    public Task<bool> SetEqualizerValuesAsync(List<int> values, int index = -1, bool shouldActivate = true)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<List<int>[]?> GetEqualizerPresetsAsync()
    {
        // The type argument has to be written out because a bare null gives nothing to infer the
        // nullable array type from.
        return DebugTask.ShouldNotBeCalledAsync<List<int>[]?>(null);
    }
}
