/*
 * Fetches TV integration info and raises IntegrationChanged with the updated info.
 */
using OneApp.Core.Models.Product.TvIntegration;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductTvIntegrationManager
    {
        event EventHandler<TvIntegrationInfo> IntegrationChanged;

        Task<TvIntegrationInfo> GetIntegrationInfoAsync();
    }
}
