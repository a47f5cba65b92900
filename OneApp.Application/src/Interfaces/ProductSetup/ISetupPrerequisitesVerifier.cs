using OneApp.Core.Models.Product;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Interfaces.ProductSetup;

/// <summary>
///     Verifies that all prerequisites for product setup are met.
/// </summary>
public interface ISetupPrerequisitesVerifier
{
    /// <summary>
    ///     Verifies that all prerequisites for product setup are met.
    /// </summary>
    /// <param name="productType">The product type.</param>
    /// <returns>False, if a product is deemed as not ready for installation.</returns>
    Task<bool> CheckSetupPrerequisitesAsync(ProductType productType);
}
