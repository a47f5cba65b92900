/*
 * Enters factory reset, sets the configured flag, and reads or sets the product environment, which
 * may be null.
 */
using OneApp.Core.Enums.ProductControl.ProductTroubleShooting;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductTroubleShootingManager
    {
        Task<bool> EnterFactoryResetAsync();

        Task<bool> SetConfiguredFlagAsync();

        Task<ProductEnvironment?> GetProductEnvironmentAsync();

        Task<bool> SetProductEnvironmentAsync(ProductEnvironment productEnvironment);
    }
}
