/*
 * Looks up the user guides for a product type. GetProductGuides finds the guide list stored under
 * the type's TypeName in a static dictionary, which is built once when the class is first used.
 * GetProductGuideFromType narrows that list to the first guide of a requested ProductGuideType.
 * Types absent from the dictionary yield null from both methods rather than an empty result, so
 * callers must handle null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Application.Factories;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;

namespace OneApp.Application.Providers.ProductGuide;

/// <summary>
/// The dictionary initializer reads members of ProductTypeFactory.AllProducts through ?., so a null
/// member gives a null key. Dictionary rejects a null key on Add, and like a repeated key this
/// throws during type initialization. Every listed product must therefore exist and have a
/// TypeName.
/// </summary>
public static class ProductGuideMapper
{
    /// <summary>
    /// Keys are compared with the default string comparer, so TypeName must match exactly,
    /// including case. A productType whose TypeName is null makes TryGetValue throw, because
    /// Dictionary does not accept a null key even for lookups.
    /// </summary>
    public static List<ProductGuide> GetProductGuides(ProductType productType)
    {
        // The bool result of TryGetValue is ignored. On a miss the out variable keeps its default,
        // null, and that is what gets returned.
        _productTypesGuideDictionary.TryGetValue(productType.TypeName, out var productGuide);
        return productGuide;
    }
    
    /// <summary>
    /// Returns null both when the type has no guide list and when its list holds no guide of the
    /// requested kind.
    /// </summary>
    public static ProductGuide? GetProductGuideFromType(ProductType productType, ProductGuideType productGuideType)
    {
        // Delegates to GetProductGuides, so both methods share the same lookup and the same
        // null-on-miss behavior.
        var productGuideDataList = GetProductGuides(productType);

        // If a list holds more than one guide with the same Type, only the first in list order is
        // ever returned. Types that share a list get identical answers: JalnoRo1 and JalnoRo2 both
        // resolve to ProductGuide.JalnoRo1and2, so any guide type requested yields the same result
        // for either.
        return productGuideDataList == null
            ? null
            : productGuideDataList.FirstOrDefault(x => x.Type == productGuideType);
    }
    
    /// <summary>
    /// Every TypeName here must be unique. A repeated key makes the collection initializer throw
    /// when the class is first used, so every lookup on this class fails. Several types share one
    /// guide list, for example both Sound1 and Sound2 map to JalnoRo1and2. Adding a model
    /// means adding its TypeName here, otherwise it gets no guides.
    /// </summary>
    private static readonly Dictionary<string?, List<ProductGuide>> _productTypesGuideDictionary = new()
    {
        { ProductTypeFactory.AllProducts.TelveRoA9Mk2?.TypeName, ProductGuide.TelveroA9 },
        { ProductTypeFactory.AllProducts.TelveRoA9Mk27?.TypeName, ProductGuide.TelveroA9mk3mk4 },
        { ProductTypeFactory.AllProducts.TelveRoA9Mk3?.TypeName, ProductGuide.TelveroA9mk3mk4 },
        { ProductTypeFactory.AllProducts.TelveRoA9Mk3GVA?.TypeName, ProductGuide.TelveroA9mk3mk4GVA },
        { ProductTypeFactory.AllProducts.JalnoRo1?.TypeName, ProductGuide.JalnoRo1and2 },
        { ProductTypeFactory.AllProducts.JalnoRo1Mk2?.TypeName, ProductGuide.JalnoRo1and2mk2 },
        { ProductTypeFactory.AllProducts.JalnoRo1Mk2Gva?.TypeName, ProductGuide.JalnoRo1and2GVAmk2 },
        { ProductTypeFactory.AllProducts.JalnoRo2?.TypeName, ProductGuide.JalnoRo1and2 },
        { ProductTypeFactory.AllProducts.JalnoRo2Mk2?.TypeName, ProductGuide.JalnoRo1and2mk2 },
        { ProductTypeFactory.AllProducts.JalnoRo2Mk2Gva?.TypeName, ProductGuide.JalnoRo1and2GVAmk2 },
        { ProductTypeFactory.AllProducts.JalnoRoEdge?.TypeName, ProductGuide.JalnoroEdge },
        { ProductTypeFactory.AllProducts.TelveRoE8MKII?.TypeName, ProductGuide.TelveroE8MKII },
        { ProductTypeFactory.AllProducts.TelveRoE8MKIIMotion?.TypeName, ProductGuide.TelveroE8MKII },
        { ProductTypeFactory.AllProducts.Paris?.TypeName, ProductGuide.Paris },
        { ProductTypeFactory.AllProducts.ParisGVA?.TypeName, ProductGuide.ParisGVA },
        { ProductTypeFactory.AllProducts.TelveRoH93Gen?.TypeName, ProductGuide.TelveRoH9GVA },
        { ProductTypeFactory.AllProducts.TelveRoH4MKII?.TypeName, ProductGuide.TelveRoH4MKII },
        { ProductTypeFactory.AllProducts.JalnoroStage?.TypeName, ProductGuide.JalnoroStage },
        { ProductTypeFactory.AllProducts.RalvinexVisionHarmony?.TypeName, ProductGuide.RalvinexVisionHarmony },
        { ProductTypeFactory.AllProducts.TelveRoE8MKIII?.TypeName, ProductGuide.TelveroE8MKIII },
        { ProductTypeFactory.AllProducts.TelveRoE8Sport?.TypeName, ProductGuide.TelveroE8Sport },
        { ProductTypeFactory.AllProducts.TelveRoE8SportRapha?.TypeName, ProductGuide.TelveroE8Sport },
        { ProductTypeFactory.AllProducts.TelveRoDH3?.TypeName, ProductGuide.H95 },
        { ProductTypeFactory.AllProducts.T38?.TypeName, ProductGuide.T38 },
        { ProductTypeFactory.AllProducts.NewYork?.TypeName, ProductGuide.Newyork },
        { ProductTypeFactory.AllProducts.NewYorkGVA?.TypeName, ProductGuide.NewyorkGVA },
        { ProductTypeFactory.AllProducts.Tokyo?.TypeName, ProductGuide.Tokyo },
        { ProductTypeFactory.AllProducts.TokyoGVA?.TypeName, ProductGuide.TokyoGVA },
        { ProductTypeFactory.AllProducts.Jalnoro_A5?.TypeName, ProductGuide.Jalnoro_A5 },
        { ProductTypeFactory.AllProducts.TelveRoEQ?.TypeName, ProductGuide.TelveRoEQ },
        { ProductTypeFactory.AllProducts.DP3?.TypeName, ProductGuide.TelveRoDp3 },
        { ProductTypeFactory.AllProducts.S58?.TypeName, ProductGuide.S58 },
        { ProductTypeFactory.AllProducts.DH5?.TypeName, ProductGuide.TelveroHX },
        { ProductTypeFactory.AllProducts.DH2?.TypeName, ProductGuide.DH2 },
        { ProductTypeFactory.AllProducts.DH2PS?.TypeName, ProductGuide.DH2PS },
        { ProductTypeFactory.AllProducts.Calranex980?.TypeName, ProductGuide.Calranex980 },
        { ProductTypeFactory.AllProducts.TelveRoEX?.TypeName, ProductGuide.TelveRoEX },
        { ProductTypeFactory.AllProducts.TortaniaEX_WFH_UC?.TypeName, ProductGuide.DE10_WFH_UC },
        { ProductTypeFactory.AllProducts.TortaniaEX_WFH_MS?.TypeName, ProductGuide.DE10_WFH_MS },
        { ProductTypeFactory.AllProducts.TortaniaPortalMS?.TypeName, ProductGuide.TortaniaPortalMS },
        { ProductTypeFactory.AllProducts.TortaniaPortalUC?.TypeName, ProductGuide.TortaniaPortalUC },
        { ProductTypeFactory.AllProducts.JALNORO_A9_5GEN?.TypeName, ProductGuide.Jalnoro_A9_5Gen },
        { ProductTypeFactory.AllProducts.JALNORO_2_3GEN?.TypeName, ProductGuide.Jalnoro_2_3Gen },
        { ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950?.TypeName, ProductGuide.DE10_Calranex_950 },
        { ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950_MS?.TypeName, ProductGuide.DE10_Calranex_950_MS },
        { ProductTypeFactory.AllProducts.DH14?.TypeName, ProductGuide.TelveroH100 },
        { ProductTypeFactory.AllProducts.TelveroEleven?.TypeName, ProductGuide.TelveroEleven },
        { ProductTypeFactory.AllProducts.DE16?.TypeName, ProductGuide.DE16 },
        { ProductTypeFactory.AllProducts.DP9?.TypeName, ProductGuide.DP9 }
    };
    
}
