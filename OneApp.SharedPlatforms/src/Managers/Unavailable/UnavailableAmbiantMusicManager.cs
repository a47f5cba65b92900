/*
 * Implements the ambient music interface for a product lacking it. Each test and demo call passes
 * false to DebugTask.ShouldNotBeCalledAsync, and nothing is played.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableAmbiantMusicManager : IProductAmbientMusicManager
{
    /// <summary>
    /// The optional volume is ignored, whether null or set.
    /// </summary>
    public Task<bool> StartLeftTestAsync(int? volume = null)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> StartRightTestAsync(int? volume = null)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> StartStereoDemoMusicAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task ToggleUriRepeatAsync(bool repeat)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
