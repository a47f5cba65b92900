using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;
using System.Collections.Generic;

namespace OneApp.SharedPlatforms.Factories;

/// <summary>
/// Maps the product IDs that portable audio products advertise to their product types. The maps
/// are filled by the portable audio factory once the cloud's type information has arrived; until
/// then every ID maps to Unknown.
/// </summary>
public abstract class PortableAudioProductTypeFactoryBase
{
    protected static IDictionary<PlayProductTypesEnum, ProductType> _playProductTypeEnumToProductType = new Dictionary<PlayProductTypesEnum, ProductType>();
    protected static IDictionary<BaldwinProductTypesEnum, ProductType> _baldwinProductTypeEnumToProductType = new Dictionary<BaldwinProductTypesEnum, ProductType>();

    public static ProductType GetProductTypeFromPlayProductType(PlayProductTypesEnum playProductType)
    {
        return _playProductTypeEnumToProductType.TryGetValue(playProductType, out var productType) ? productType : ProductType.Unknown;
    }

    public static ProductType GetProductTypeFromBaldwinProductType(BaldwinProductTypesEnum baldwinProductType)
    {
        return _baldwinProductTypeEnumToProductType.TryGetValue(baldwinProductType, out var productType) ? productType : ProductType.Unknown;
    }
}
