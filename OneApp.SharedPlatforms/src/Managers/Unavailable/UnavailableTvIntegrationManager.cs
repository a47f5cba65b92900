/*
 * Provides a TV-integration manager with no working integration. GetIntegrationInfoAsync returns a
 * task from DebugTask.ShouldNotBeCalledAsync built on a default TvIntegrationInfo, and
 * IntegrationChanged is raised only by the constructor's guarded invoke.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.TvIntegration;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableTvIntegrationManager : IProductTvIntegrationManager
{
    public UnavailableTvIntegrationManager()
    {
        this.IntegrationChanged?.Invoke(this, new TvIntegrationInfo());
    }

    public event System.EventHandler<TvIntegrationInfo> IntegrationChanged;

    public Task<TvIntegrationInfo> GetIntegrationInfoAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new TvIntegrationInfo());
    }
}
