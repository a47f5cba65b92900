/*
 * Stands in for a product without wear detection. IsSupported returns false so callers can check
 * it before making any call. Each method passes a default level or a new, empty status object to
 * DebugTask.ShouldNotBeCalledAsync, and OnWearChanged is never raised.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Core.Models.Product.WearDetection;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableWearDetectionManager : IProductWearDetectionManager
{
    public UnavailableWearDetectionManager()
    {
    }

    public bool IsSupported => false;

    public event EventHandler<WearStatus>? OnWearChanged;

    public Task<WearDetectionLevel> GetWearDetectionLevelAsync(CancellationToken token = default)
    {
        return DebugTask.ShouldNotBeCalledAsync(default(WearDetectionLevel));
    }

    public Task<bool> SetWearDetectionLevelAsync(WearDetectionLevel level, CancellationToken token = default)
    {
        return DebugTask.ShouldNotBeCalledAsync<bool>(false);
    }

    public Task<WearDetectionStatus> GetWearDetectionStatusAsync(CancellationToken token = default)
    {
        return DebugTask.ShouldNotBeCalledAsync(new WearDetectionStatus());
    }
    
    public Task<WearStatus> GetEarbudWearDetectionStatusAsync(SideEnum side, CancellationToken token = default)
    {
        return DebugTask.ShouldNotBeCalledAsync(new WearStatus());
    }
}
