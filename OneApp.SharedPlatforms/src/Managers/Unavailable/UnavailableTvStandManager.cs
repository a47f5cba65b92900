/*
 * Stands in for a motorised TV stand where none is available. Every IProductTvStandManager method
 * passes a fixed result to DebugTask.ShouldNotBeCalledAsync and returns the task instead of real
 * stand data. Reads give zeroed angles, a StandInfo built from false, StandType.None and two empty
 * strings, or null. Commands give false, except SetStandTypeAsync and IsStandCalibratedAsync,
 * which give true. No state is kept, so the methods can be called in any order.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.TVStand;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableTvStandManager : IProductTvStandManager
{
    /// <summary>
    /// Raises AngleChanged with angles 0 and 0, the same values that GetAngleAsync returns.
    /// </summary>
    public UnavailableTvStandManager()
    {
        this.AngleChanged?.Invoke(this, new StandAngles(0, 0));
    }

    public event System.EventHandler<StandAngles> AngleChanged;

    public Task<StandInfo> GetStandInfoAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new StandInfo(false, StandType.None, string.Empty, string.Empty));
    }

    public Task<StandAngles> GetAngleAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new StandAngles(0, 0));
    }

    /// <summary>
    /// The requested angle is ignored, and false means no move took place.
    /// </summary>
    public Task<bool> SetAngleAsync(float angle)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    /// <summary>
    /// Both MoveAsync overloads ignore the direction, continuous, slow and end-stop flags and
    /// return false, so no motion is reported as started.
    /// </summary>
    public Task<bool> MoveAsync(bool clockWise, bool continous)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> StopAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> MoveAsync(bool clockWise, bool continous, bool slow, bool ignoreEndStops = true)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<System.Collections.Generic.IEnumerable<StandPosition>> GetPositionsAsync()
    {
        // Returns null rather than an empty sequence, so enumerating the result without a check
        // throws.
        return DebugTask.ShouldNotBeCalledAsync<System.Collections.Generic.IEnumerable<StandPosition>>(null);
    }

    /// <summary>
    /// Creating or updating a position returns false, which matches the null position list from
    /// GetPositionsAsync.
    /// </summary>
    public Task<bool> CreatePositionAsync(StandPosition position)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> UpdatePositionAsync(StandPosition position)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    /// <summary>
    /// The standby position, end stops and application version all complete with null, so each
    /// needs a null check; a null float? means no standby angle is known.
    /// </summary>
    public Task<float?> GetStandbyPositionAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<float?>(null);
    }

    /// <summary>
    /// The calibrated left and right angles are discarded, even though IsStandCalibratedAsync still
    /// reports true.
    /// </summary>
    public Task<bool> SetCalibratedAnglesAsync(float leftAngle, float rightAngle)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<StandEndStops> GetEndStopsAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<StandEndStops>(null);
    }

    public Task<bool> SetStandbyPositionAsync(float angle)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> StandConnectedAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<string> StandApplicationVersionAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<string>(null);
    }

    public Task<bool> SetStandTypeAsync(StandType type)
    {
        // Completes with true, unlike the other setters, so a caller checking the result treats
        // the type change as accepted.
        return DebugTask.ShouldNotBeCalledAsync(true);
    }

    public Task<bool> IsStandCalibratedAsync(bool useCachedValue = false)
    {
        // Also true, so callers see the stand as calibrated.
        return DebugTask.ShouldNotBeCalledAsync(true);
    }

    public Task<(System.Collections.Generic.List<StandItem>, int?)> GetStandSetupAsync()
    {
        // Returns an empty setup list and a null claimed id: no stands are offered and none is
        // claimed.
        return DebugTask.ShouldNotBeCalledAsync((new System.Collections.Generic.List<StandItem>(), (int?)null));
    }

    /// <summary>
    /// The id is ignored, and false matches the empty setup list from GetStandSetupAsync, since
    /// there is no stand to select.
    /// </summary>
    public Task<bool> SetSelectedStandAsync(int id)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
