/*
 * Provides a troubleshooting manager with no working factory reset or environment handling. Each
 * method returns a task from DebugTask.ShouldNotBeCalledAsync, built on false or, for the reader,
 * on a null ProductEnvironment.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableTroubleShootingManager : IProductTroubleShootingManager
{
    public Task<bool> EnterFactoryResetAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> SetConfiguredFlagAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<ProductEnvironment?> GetProductEnvironmentAsync()
    {
        // Callers must handle a null environment in the result.
        return DebugTask.ShouldNotBeCalledAsync<ProductEnvironment?>(null);
    }

    public Task<bool> SetProductEnvironmentAsync(ProductEnvironment productEnvironment)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
