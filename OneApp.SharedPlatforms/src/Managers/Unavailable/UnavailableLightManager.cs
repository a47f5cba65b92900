/*
 * Placeholder for the LED bar and logo light: both getters and both setters pass false to
 * DebugTask.ShouldNotBeCalledAsync, whatever flag they are given.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableLightManager : IProductLightManager
{
    public Task<bool> GetLedBarStatusAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> SetLogoLightAsync(bool isEnabled)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> GetLogoLightStatusAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> SetLedSettingsAsync(bool isEnabled)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
