/*
 * Placeholder for directivity, ambience and sweet-spot control. Each member calls
 * DebugTask.ShouldNotBeCalledAsync with a neutral value of its own return type:
 * DirectivityState.Unknown, 0f for ambience, the Error values of SweetSpotLimits and SweetSpot, or
 * false for the setters and reset. The cancellation tokens are accepted to match the interface,
 * but they are never read.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.SweetSpot;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableDirectivityManager : IProductDirectivityManager
{
    public Task<DirectivityState> GetDirectivityAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(DirectivityState.Unknown);
    }

    public Task<bool> SetDirectivityAsync(DirectivityState directivity)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<float> GetAmbienceAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(0f);
    }

    public Task SetAmbienceAsync(float level)
    {
        // SetAmbienceAsync returns a plain Task with no value, so this calls the non-generic
        // overload and the level is ignored.
        return DebugTask.ShouldNotBeCalledAsync();
    }

    public Task<SweetSpotLimits> GetSweetSpotLimitsAsync(CancellationToken cancellationToken)
    {
        return DebugTask.ShouldNotBeCalledAsync(SweetSpotLimits.Error);
    }

    public Task<SweetSpot> GetSweetSpotAsync(CancellationToken cancellationToken)
    {
        return DebugTask.ShouldNotBeCalledAsync(SweetSpot.Error);
    }

    public Task<bool> SetSweetSpotAsync(SweetSpot sweetSpot, CancellationToken cancellationToken)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> ResetSweetSpotAsync(CancellationToken cancellationToken)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
