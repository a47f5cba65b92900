/*
 * Always returns a limit set: the mapped one for a listed product type, or else a newly built
 * ToneTouchLimiting with default values.
 */
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;

namespace OneApp.Application.Models.Products.ToneTouch;

public static class ToneTouchProvider
{
    public static ToneTouchLimiting GetToneTouchLimit(ProductType? productType)
    {
        if (productType != null)
        {
            var limit = ToneTouchMapper.GetToneTouchLimit(productType);

            if (limit != null)
            {
                return limit;
            }
        }

        // Each call creates its own default object, so callers do not share one default instance.
        return new ToneTouchLimiting();
    }
}
