/*
 * Holds the fixed set of Mozart product types and resolves a device's type number and type name to
 * one of them. Static initialization builds every product type first, then an empty type-number
 * index, then links each plain variant with its GVA variant as similar setups. The index stays
 * empty until AddCloudInformation copies type numbers from cloud product data, so lookups made
 * before that call fall back to ProductType.Unknown. When several types share one number, lookups
 * prefer a name or linked-product match and otherwise take the first registered.
 */
using System;
using System.Collections.Generic;
using OneApp.Logging;
using OneApp.Mozart.Models;
using OneApp.Core.Extensions;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using System.Linq;

namespace OneApp.Mozart.Factories;

public static class MozartProductTypeFactory
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartProductTypeFactory));

    /// <summary>
    /// Set by a field initializer, which runs before the static constructor body, so
    /// ConfigureSimilar can already read these entries.
    /// </summary>
    public static MozartProducts All { get; private set; } = CreateAll();

    static MozartProductTypeFactory()
    {
        // Must be assigned here because the property has only a getter; it starts empty and only
        // AddCloudInformation fills it.
        TypeNumberToProductType = [];
        ConfigureSimilar();
    }

    public static Dictionary<int, ICollection<ProductType>> TypeNumberToProductType { get; }

    /// <summary>
    /// For every Mozart type, finds the cloud entry matched by IdEquals. When that entry has type
    /// numbers, registers the type under each number in the index and stores the numbers on the
    /// type itself. A type with no cloud match stays out of the index.
    /// </summary>
    public static void AddCloudInformation(List<ProductTypeInfo> allCloudProductTypes)
    {
        foreach (var mozartType in All.ToList())
        {
            // If the cloud list holds more than one entry for the same type, the first match wins.
            var cloudProductType = allCloudProductTypes.FirstOrDefault(x => x.IdEquals(mozartType));
            if (cloudProductType?.TypeNumbers is not null && mozartType is not null)
            {
                // The index maps one number to a collection, so several types can share a number
                // and lookups then choose among them.
                TypeNumberToProductType.AddTypeNumbers(cloudProductType.TypeNumbers, mozartType);
                mozartType.SetTypeNumbers(cloudProductType.TypeNumbers);
            }
        }
    }

    /// <summary>
    /// A null ProductInfo or a non-numeric type number returns Unknown without logging, while a
    /// parsed number with no index entry is logged before Unknown is returned.
    /// </summary>
    public static ProductType? GetByProductInfo(ProductInfo productInfo)
    {
        if (int.TryParse(productInfo?.TypeNumber, out var intTypeNumber))
        {
            if (TypeNumberToProductType.TryGetValue(intTypeNumber, out var productTypes))
            {
                // Prefers the type whose TypeName equals productInfo.ProductType; e.g. number 1234
                // mapped to [A, B] with ProductType equal to B's name gives B, and with no name
                // match it gives A.
                var productType = productTypes.FirstOrDefault(p => productInfo != null && productInfo.ProductType != null && p?.TypeName == productInfo.ProductType) ?? productTypes.First();
                if (productType is not null)
                {
                    return productType;
                }
            }

            _logger.Info($"Unknown product created, with typeNumber: {intTypeNumber}");
            _logger.Warn("TypeNumber is null");
        }

        return ProductType.Unknown;
    }

    /// <summary>
    /// Entry point for string type numbers: parses the text and delegates to the int overload, or
    /// logs and returns Unknown when the text is null or not an integer.
    /// </summary>
    public static ProductType? GetByTypeNumber(
        string? typeNumber,
        string? typeName,
        List<LinkedProductInfo>? linkedProducts,
        string bleFriendlyName = "",
        string itemNumber = "",
        string comingFromType = "",
        string softwareVersion = "")
    {
        if (int.TryParse(typeNumber, out var intTypeNumber))
        {
            return GetByTypeNumber(intTypeNumber, typeName, linkedProducts, bleFriendlyName, itemNumber, comingFromType, softwareVersion);
        }

        _logger.Info("Unknown product created, unable to parse type number " + typeNumber + " with type name " + typeName);
        return ProductType.Unknown;
    }

    /// <summary>
    /// Never returns null: an indexed number gives one of its registered types, and any other
    /// number gives Unknown.
    /// </summary>
    private static ProductType GetByTypeNumber(
        int typeNumber,
        string? typeName,
        List<LinkedProductInfo>? linkedProducts,
        string bleFriendlyName = "",
        string itemNumber = "",
        string comingFromType = "",
        string softwareVersion = "")
    {
        if (TypeNumberToProductType.TryGetValue(typeNumber, out var productTypes))
        {
            // A candidate matches on an equal type name or on MatchesLinkedProducts; with a null
            // typeName only the linked-product test applies. With no match, the first type
            // registered for the number is returned.
            return productTypes.FirstOrDefault(p => (typeName != null && p.TypeName == typeName) || p.MatchesLinkedProducts(linkedProducts)) ?? productTypes.First();
        }

        // The index count in the log shows whether AddCloudInformation has run yet.
        _logger.Info($"Unknown product created, with typeNumber: {typeNumber} and typeName {typeName}. Coming from: {comingFromType} _typeNumberToProductType.Count {TypeNumberToProductType.Count}");
        return ProductType.Unknown;
    }

    /// <summary>
    /// Every entry passes no linked-product delegate and false for mustMatchOnProductType, and
    /// keeps the default SoftwareUpdateIndication.Direct. The trailing string is the tone-touch
    /// type name, which several types share, such as "balance". Only some entries pass an explicit
    /// product category.
    /// </summary>
    private static MozartProducts CreateAll()
    {
        return new MozartProducts
        {
            ParisGVA = CreateMozartProductType(ProductTypeMetaData.ParisGVA, ProductPopularity.Time_Essential, ProductSoftware.Mozart, ProductSupportLink.Paris, ProductHardwareSetup.MozartSetup, Capabilities.ParisGVA, SetupCategory.Mozart, CloudIds.ParisGva, null, false, "balance"),
            Paris = CreateMozartProductType(ProductTypeMetaData.Paris, ProductPopularity.Time_Essential, ProductSoftware.Mozart, ProductSupportLink.Paris, ProductHardwareSetup.MozartSetup, Capabilities.ParisNonGVA, SetupCategory.Mozart, CloudIds.Paris, null, false, "balance"),
            NewYorkGVA = CreateMozartProductType(ProductTypeMetaData.NewYorkGVA, ProductPopularity.Time_Double, ProductSoftware.Mozart, ProductSupportLink.Level, ProductHardwareSetup.JalnoroLevel, Capabilities.NewYorkGVA, SetupCategory.Mozart, CloudIds.NewYorkGva, null, false, "level"),
            NewYork = CreateMozartProductType(ProductTypeMetaData.NewYork, ProductPopularity.Time_Double, ProductSoftware.Mozart, ProductSupportLink.Level, ProductHardwareSetup.JalnoroLevel, Capabilities.NewYorkNonGVA, SetupCategory.Mozart, CloudIds.NewYork, null, false, "level"),
            S58 = CreateMozartProductType(ProductTypeMetaData.S58, ProductPopularity.Time_Double, ProductSoftware.Mozart, ProductSupportLink.Zaldelio28, ProductHardwareSetup.MozartSetup, Capabilities.S58, SetupCategory.Mozart, CloudIds.S58, null, false, "s58", ProductCategory.BL),
            Tokyo = CreateMozartProductType(ProductTypeMetaData.Tokyo, ProductPopularity.Time_Long, ProductSoftware.Mozart, ProductSupportLink.Emerge, ProductHardwareSetup.JalnoroEmerge, Capabilities.Tokyo, SetupCategory.Mozart, CloudIds.Tokyo, null, false, "emerge"),
            TokyoGVA = CreateMozartProductType(ProductTypeMetaData.TokyoGVA, ProductPopularity.Time_Long, ProductSoftware.Mozart, ProductSupportLink.Emerge, ProductHardwareSetup.JalnoroEmerge, Capabilities.TokyoGVA, SetupCategory.Mozart, CloudIds.TokyoGva, null, false, "emerge"),
            CA44 = CreateMozartProductType(ProductTypeMetaData.CA44, ProductPopularity.Time_Double, ProductSoftware.Mozart, ProductSupportLink.JalnoroTheatre, ProductHardwareSetup.CA44Setup, Capabilities.CA44, SetupCategory.Mozart, CloudIds.CA44, null, false, "balance", ProductCategory.BS),
            CA33 = CreateMozartProductType(ProductTypeMetaData.CA33, ProductPopularity.Time_Double, ProductSoftware.Mozart, ProductSupportLink.JalnoroPremiere, ProductHardwareSetup.CA33Setup, Capabilities.CA33, SetupCategory.Mozart, CloudIds.CA33, null, false, null, ProductCategory.BS),
            HARMONY_2GEN = CreateMozartProductType(ProductTypeMetaData.HARMONY_2GEN, ProductPopularity.Time_Double, ProductSoftware.Mozart, ProductSupportLink.Harmony2ndGen, ProductHardwareSetup.Harmony2ndGen, Capabilities.Harmony2ndGen, SetupCategory.Mozart, CloudIds.Harmony2ndGen, null, false, null, ProductCategory.Harmony),
            JALNORO_2_3GEN = CreateMozartProductType(ProductTypeMetaData.JALNORO_2_3GEN, ProductPopularity.Time_Double, ProductSoftware.Mozart, ProductSupportLink.Jalnoro2Gen3, ProductHardwareSetup.MozartSetup, Capabilities.JALNORO_2_3GEN, SetupCategory.Mozart, CloudIds.JALNORO_2_3GEN, null, false, "bs2-3gen"),
            JALNORO_A9_5GEN = CreateMozartProductType(ProductTypeMetaData.JALNORO_A9_5GEN, ProductPopularity.Time_Double, ProductSoftware.Mozart, ProductSupportLink.JalnoroA9Gen5, ProductHardwareSetup.A9_Gen5_Setup, Capabilities.JALNORO_A9_5GEN, SetupCategory.Mozart, CloudIds.JALNORO_A9_5GEN, null, false, "a9-5gen"),
            Jalnoro_A5 = CreateMozartProductType(ProductTypeMetaData.Jalnoro_A5, ProductPopularity.Time_Double, ProductSoftware.Mozart, ProductSupportLink.JalnoroA5, ProductHardwareSetup.MozartSetup, Capabilities.DP5, SetupCategory.Mozart, CloudIds.JalnoroA5, null, false, "a5"),
            EZ4 = CreateMozartProductType(ProductTypeMetaData.EZ4, ProductPopularity.Time_Double, ProductSoftware.Mozart, ProductSupportLink.Paris, ProductHardwareSetup.MozartSetup, Capabilities.EZ4, SetupCategory.Mozart, CloudIds.EZ4, null, false, "balance"),
            Seoul = CreateMozartProductType(ProductTypeMetaData.Seoul, ProductPopularity.Time_Double, ProductSoftware.Mozart, ProductSupportLink.Zaldelio8, ProductHardwareSetup.MozartSetup, Capabilities.Seoul, SetupCategory.Mozart, CloudIds.Zaldelio8, null, false, "zaldelio8")
        };
    }

    /// <summary>
    /// Groups each plain variant with its GVA variant under the plain variant's family name in the
    /// MozartSimilar category. Paris is skipped when null, while the other pairs are always passed,
    /// with a null family name if the plain type is null.
    /// </summary>
    private static void ConfigureSimilar()
    {
        if (All.Paris != null)
        {
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(All.Paris?.FamilyName, SetupCategory.MozartSimilar, false, All.Paris, All.ParisGVA);
        }
        ProductTypeFactoryExtensions.ConfigureSimilarSetups(All.NewYork?.FamilyName, SetupCategory.MozartSimilar, false, All.NewYork, All.NewYorkGVA);
        ProductTypeFactoryExtensions.ConfigureSimilarSetups(All.Tokyo?.FamilyName, SetupCategory.MozartSimilar, false, All.Tokyo, All.TokyoGVA);
    }

    /// <summary>
    /// Wraps the ProductType constructor so every Mozart type gets the same two fixed true flags
    /// and the same optional defaults.
    /// </summary>
    private static ProductType CreateMozartProductType(
        ProductTypeMetaData info,
        ProductPopularity productScore,
        ProductSoftware software,
        List<ProductSupportLink> supportLinks,
        ProductHardwareSetup productHardwareSetup,
        Capabilities capabilities,
        SetupCategory setupCategory,
        Guid cloudId,
        ProductType.MatchOnLinkedProductsDelegate? matchOnLinkedProductsDelegate = null,
        bool mustMatchOnProductType = false,
        string? toneTouchProductTypeName = null,
        ProductCategory? specialProductCategory = null,
        SoftwareUpdateIndication softwareUpdateIndication = SoftwareUpdateIndication.Direct)
    {
        // An explicit category, as for S58, CA44, CA33 and the Harmony type, overrides the one
        // derived from the software; e.g. Tokyo passes none, so its category comes from
        // ProductSoftware.Mozart.
        var productCategory = specialProductCategory ?? software.GetProductCategoryBySoftware();

        return new ProductType(
            info,
            productScore,
            true,
            true,
            software,
            capabilities,
            supportLinks,
            productHardwareSetup,
            setupCategory,
            matchOnLinkedProductsDelegate,
            productCategory,
            toneTouchProductTypeName,
            cloudId,
            mustMatchOnProductType: mustMatchOnProductType,
            softwareUpdateIndication: softwareUpdateIndication);
    }
}
