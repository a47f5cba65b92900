/*
 * Sound-filter placeholder in which every member forwards to DebugTask.ShouldNotBeCalledAsync,
 * with default(FilterValues) as the getter's fallback.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Sound;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableSoundFilterManager : IProductSoundFilterManager
{
    /// <summary>
    /// Declared void, so whatever the call returns is dropped and callers cannot await it; the same
    /// holds for the other three setters.
    /// </summary>
    public void SetContentProcessingAsync(ContentProcessing contentProcessing) =>
        DebugTask.ShouldNotBeCalledAsync();

    public void SetUpmixAsync(bool enabled) =>
        DebugTask.ShouldNotBeCalledAsync();

    public void SetVirtualizeAsync(bool enabled) =>
        DebugTask.ShouldNotBeCalledAsync();

    public void SetLfeTuningAsync(bool enabled) =>
        DebugTask.ShouldNotBeCalledAsync();

    public Task<FilterValues> GetFilterValuesAsync() => DebugTask.ShouldNotBeCalledAsync(default(FilterValues));
}
