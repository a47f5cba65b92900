/*
 * Stands in for a product without ultra-wideband support and satisfies the interface without doing
 * any work. Every method returns a completed-task value from DebugTask.ShouldNotBeCalledAsync with
 * a fixed fallback: empty config bytes or false, whether the result is a plain or nullable bool.
 * The three change events are declared but never raised here. The distance, direction and angle
 * properties simply hold whatever a caller assigns.
 */
using System.Numerics;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Uwb;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableUwbManager : IProductUwbManager
{
    public event EventHandler<UwbValueChangedEventArgs<float>>? DistanceChanged;

    public event EventHandler<UwbValueChangedEventArgs<Vector3>>? DirectionChanged;

    public event EventHandler<UwbValueChangedEventArgs<float>>? HorizontalAngleChanged;

    public float Distance { get; set; }
    public Vector3 Direction { get; set; }
    public float HorizontalAngle { get; set; }

    public Task<byte[]> GetConfigDataAsync(CancellationToken cancellationToken)
    {
        return DebugTask.ShouldNotBeCalledAsync(Array.Empty<byte>());
    }

    public Task<bool> StartPairingToProductAsync(
        byte[]? data,
        string mobileIdentifier,
        CancellationToken cancellationToken)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> StopPairingToProductAsync(string mobileIdentifier, CancellationToken cancellationToken)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    /// <summary>
    /// This is a session-id overload of the mobile-identifier version above, and it gives the same
    /// false fallback.
    /// </summary>
    public Task<bool> StopPairingToProductAsync(uint sessionId, CancellationToken cancellationToken)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
    
    /// <summary>
    /// A false fallback is passed even though the caller receives only a plain Task with no result.
    /// </summary>
    public Task DeleteAllSessionsAsync(CancellationToken cancellationToken)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
    
    public Task<bool?> IsUwbAvailableAsync(CancellationToken cancellationToken)
    {
        return DebugTask.ShouldNotBeCalledAsync<bool?>(false);
    }
    
    public Task<bool?> GetUwbEnabledAsync(CancellationToken cancellationToken)
    {
        return DebugTask.ShouldNotBeCalledAsync<bool?>(false);
    }

    public Task<bool> SetUwbEnabledAsync(bool enabled, CancellationToken cancellationToken)
    {
        return DebugTask.ShouldNotBeCalledAsync<bool>(false);
    }
    
    public Task<bool?> GetProximityPairingEnabledAsync(CancellationToken cancellationToken)
    {
        return DebugTask.ShouldNotBeCalledAsync<bool?>(false);
    }
    
    public Task<bool> SetProximityPairingEnabledAsync(bool enabled, CancellationToken cancellationToken)
    {
        return DebugTask.ShouldNotBeCalledAsync<bool>(false);
    }
}
