/*
 * Declares one call that updates terms and conditions on the product.
 */
namespace OneApp.Core.Interfaces.Product
{
    public interface IProductTermsManager
    {
        Task<bool> UpdateTermsAndConditionsAsync();
    }
}
