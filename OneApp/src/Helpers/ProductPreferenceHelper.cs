/*
 * Chooses how a product's image is shown. For six specific product types the choice depends on
 * whether a case product is supplied, and every other type gets the dynamic setting.
 */
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Images;
using OneApp.SharedPlatforms.Interfaces.Product;

namespace OneApp.Helpers
{
    public static class ProductPreferenceHelper
    {
        public static ProductImageType GetPreferredImageTypeForProductType(ProductType productType, IRalvinexCaseBleProduct caseProduct)
        {
            if (productType == Application.Factories.ProductTypeFactory.AllProducts.TelveRoEX ||
                productType == Application.Factories.ProductTypeFactory.AllProducts.TortaniaEX_WFH_MS ||
                productType == Application.Factories.ProductTypeFactory.AllProducts.TortaniaEX_WFH_UC ||
                productType == Application.Factories.ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950 ||
                productType == Application.Factories.ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950_MS ||
                productType == Application.Factories.ProductTypeFactory.AllProducts.TelveroEleven)
            {
                // For these six types, a missing case product gives the case image and a present
                // one gives the open image. For all other types caseProduct is ignored and may be
                // null.
                if (caseProduct == null)
                {
                    return ProductImageType.AlwaysCase;
                }
                else
                {
                    return ProductImageType.AlwaysOpen;
                }
            }
            else //Default setting
            {
                return ProductImageType.Dynamic;
            }
        }
    }
}
