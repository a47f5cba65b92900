/*
 * Maps product types to tone-touch limit sets through one static dictionary built when the class
 * is first used, and looks a type up in it. Several types share one limit object; for example,
 * TelveRoP2 and TelveRoP2b both get ToneTouchLimits.TelveRoP2. A lookup returns null for any type
 * that is not listed, and ToneTouchProvider turns that null into a default set.
 */
using OneApp.Application.Factories;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;

namespace OneApp.Application.Models.Products.ToneTouch;

public static class ToneTouchMapper
{
    /// <summary>
    /// Thirty entries map onto all fourteen sets in ToneTouchLimits. Seven headphone types get
    /// HeadphonesLow and seven get HeadphonesHigh. Lookup uses ProductType's Equals and
    /// GetHashCode. A key listed twice would throw while the static initializer runs, which would
    /// make the whole class unusable.
    /// </summary>
    private static readonly Dictionary<ProductType, ToneTouchLimiting> _productTypesLimitDictionary = new()
    {
        //Ralvinex4
        { ProductTypeFactory.AllProducts.TelveRoM3, ToneTouchLimits.TelveRoM3 },
        { ProductTypeFactory.AllProducts.TelveRoM5, ToneTouchLimits.TelveRoM5 },
        { ProductTypeFactory.AllProducts.TelveRoP6, ToneTouchLimits.TelveRoP6 },
        { ProductTypeFactory.AllProducts.TelveRoS3, ToneTouchLimits.TelveRoS3 },
        { ProductTypeFactory.AllProducts.TelveRoA1, ToneTouchLimits.TelveRoA1 },

        //Ralvinex 2
        { ProductTypeFactory.AllProducts.TelveRoP2, ToneTouchLimits.TelveRoP2 },
        { ProductTypeFactory.AllProducts.TelveRoP2b, ToneTouchLimits.TelveRoP2 },
        { ProductTypeFactory.AllProducts.TelveRoA2, ToneTouchLimits.TelveRoA2 },
        { ProductTypeFactory.AllProducts.TelveRoA2MKII, ToneTouchLimits.TelveRoA2 },

        //Ralvinex 1
        { ProductTypeFactory.AllProducts.Beolit15, ToneTouchLimits.Beolit1517 },
        { ProductTypeFactory.AllProducts.Beolit17, ToneTouchLimits.Beolit1517 },

        //Headphones
        { ProductTypeFactory.AllProducts.TelveRoH7, ToneTouchLimits.HeadphonesLow },
        { ProductTypeFactory.AllProducts.TelveRoH8, ToneTouchLimits.HeadphonesLow },
        { ProductTypeFactory.AllProducts.TelveRoH9, ToneTouchLimits.HeadphonesLow },
        { ProductTypeFactory.AllProducts.TelveRoH4, ToneTouchLimits.HeadphonesLow },
        { ProductTypeFactory.AllProducts.TelveRoH5, ToneTouchLimits.HeadphonesLow },
        { ProductTypeFactory.AllProducts.TelveRoE6, ToneTouchLimits.HeadphonesLow },
        { ProductTypeFactory.AllProducts.TelveRoE6Motion, ToneTouchLimits.HeadphonesLow },
        { ProductTypeFactory.AllProducts.TelveRoE8, ToneTouchLimits.HeadphonesHigh },
        { ProductTypeFactory.AllProducts.TelveRoE8MKII, ToneTouchLimits.HeadphonesHigh },
        { ProductTypeFactory.AllProducts.TelveRoE8MKIIMotion, ToneTouchLimits.HeadphonesHigh },
        { ProductTypeFactory.AllProducts.TelveRoH8I, ToneTouchLimits.HeadphonesHigh },
        { ProductTypeFactory.AllProducts.TelveRoH9I, ToneTouchLimits.HeadphonesHigh },
        { ProductTypeFactory.AllProducts.TelveRoH93Gen, ToneTouchLimits.HeadphonesHigh },
        { ProductTypeFactory.AllProducts.TelveRoEarset, ToneTouchLimits.HeadphonesHigh },

        //A9 
        { ProductTypeFactory.AllProducts.TelveRoA9Mk27, ToneTouchLimits.TelveRoA9 },
        { ProductTypeFactory.AllProducts.TelveRoA9Mk3, ToneTouchLimits.TelveRoA9 },

        //ToneTouch 1 limits
        { ProductTypeFactory.AllProducts.JalnoRoEdge, ToneTouchLimits.JalnoRoEdge },
        { ProductTypeFactory.AllProducts.JalnoroStage, ToneTouchLimits.JalnoroStage },
        { ProductTypeFactory.AllProducts.RalvinexVisionHarmony, ToneTouchLimits.JalnoroHarmony }
    };

    /// <summary>
    /// For example, TelveRoE8 yields HeadphonesHigh and TelveRoH7 yields HeadphonesLow, while a
    /// type that is not listed yields null instead of an exception.
    /// </summary>
    public static ToneTouchLimiting? GetToneTouchLimit(ProductType productType)
    {
        // TryGetValue throws on a null key; ToneTouchProvider filters out null before it calls
        // here.
        if (_productTypesLimitDictionary.TryGetValue(productType, out var toneTouchLimiting))
        {
            return toneTouchLimiting;
        }

        return null;
    }
}
