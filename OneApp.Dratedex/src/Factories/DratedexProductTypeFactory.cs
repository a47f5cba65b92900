/*
 * Builds one ProductType object for each known Dratedex product, keeps them in the static All set,
 * and maps incoming identifiers to those objects. Static field initializers run in declaration
 * order before the static constructor, so CreateAll has filled All before ConfigureSimilar groups
 * related generations. GetByDeviceType resolves seven products from fixed device-type strings.
 * GetByProductInfo resolves numeric type numbers through TypeNumberToProductType, which this class
 * fills only in AddCloudInformation after matching each product to a cloud record by cloud id.
 * Until that call, or until other code fills the dictionary, every type-number lookup returns
 * ProductType.Unknown.
 */
using System;
using System.Collections.Generic;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Dratedex.Models;
using OneApp.Core.Extensions;
using System.Linq;
using OneApp.Logging;
using OneApp.Core.Models;

namespace OneApp.Dratedex.Factories
{
    /// <summary>
    /// All members are static. Because the class has a static constructor, its initialization runs
    /// on first use of any member rather than at an earlier point the runtime might choose.
    /// </summary>
    public class DratedexProductTypeFactory
    {
        /// <summary>
        /// Declared before All, so it already holds a logger when type initialization reaches
        /// CreateAll. GetByProductInfo and AddCloudInformation write to it.
        /// </summary>
        static readonly ILogger _logger = LoggerFactory.CreateLogger("DratedexProductTypeFactory");
        
        /// <summary>
        /// Each key holds a collection rather than one product because products that share a cloud
        /// id get the same type numbers. JalnoroStage and BeovisionContour both use CloudIds.Ikast,
        /// so GetByProductInfo has to choose between entries under one number.
        /// </summary>
        public static Dictionary<int, ICollection<ProductType>> TypeNumberToProductType { get; } = new();

        /// <summary>
        /// The initializer runs before the static constructor body, which is why ConfigureSimilar
        /// can read All. Nothing in this class reassigns it, so every lookup hands out these same
        /// instances.
        /// </summary>
        public static DratedexProducts All { get; private set; } = CreateAll();
        
        /// <summary>
        /// If this constructor or CreateAll throws, the runtime wraps the error in a
        /// TypeInitializationException on first use, and the class stays unusable for the rest of
        /// the process.
        /// </summary>
        static DratedexProductTypeFactory()
        {
            ConfigureSimilar();
        }
        
        /// <summary>
        /// Expression-bodied, so each read builds a new dictionary, and a caller's edits are lost
        /// on the next read. Two generations can share one label: TelveRoA8Mk1 and TelveRoA8Mk2
        /// both give "TelveRo A8". The collection initializer calls Add, which throws on a null or
        /// duplicate key. All seven keys are distinct objects that CreateAll assigns.
        /// </summary>
        public static Dictionary<ProductType, string> LegacyAcessPointMap => new()
        {
            {All.TelveRoA8Mk1, "TelveRo A8"},
            {All.TelveRoA8Mk2, "TelveRo A8"},
            {All.TelveRoA9Mk1, "TelveRo A9"},
            {All.PlaymakerMk1, "Playmaker"},
            {All.PlaymakerMk2, "Playmaker"},
            {All.JalnoRoEssence, "JalnoRo Essence"},
            {All.RalvinexLit12, "Beolit12"},
        };

        /// <summary>
        /// Holds the same seven products as LegacyAcessPointMap, keyed by device-type string. It is
        /// rebuilt on every read. Keys use the default ordinal, case-sensitive comparer, so "ez1"
        /// does not match "EZ1".
        /// </summary>
        private static Dictionary<string, ProductType> DeviceTypeMap => new()
        {
            { "A23+", All.TelveRoA8Mk1 },
            { "A23+MK2", All.TelveRoA8Mk2 },
            { "A24", All.RalvinexLit12 },
            { "EZ1", All.PlaymakerMk1 },
            { "EZ1MK2", All.PlaymakerMk2 },
            { "EZ2", All.JalnoRoEssence},
            {"A29", All.TelveRoA9Mk1 }
        };

        /// <summary>
        /// Example: "EZ1MK2" gives PlaymakerMk2 and "A29" gives TelveRoA9Mk1. Null, "", "   " or an
        /// unlisted value such as "EZ3" gives ProductType.Unknown instead of throwing.
        /// </summary>
        public static ProductType GetByDeviceType(string deviceType)
        {
            // The blank check comes first because Dictionary.ContainsKey throws
            // ArgumentNullException for a null key. The || stops evaluation before that call.
            if (string.IsNullOrWhiteSpace(deviceType) || !DeviceTypeMap.ContainsKey(deviceType))
                return ProductType.Unknown;

            // The ContainsKey check above means the key is present, so this indexer does not throw
            // KeyNotFoundException. The check and this read each build their own equal copy of the
            // map.
            return DeviceTypeMap[deviceType];
        }

        /// <summary>
        /// Picks a product by the device's reported type number. When several products share that
        /// number, the reported ProductType name chooses among them. Every failing case shown
        /// returns ProductType.Unknown rather than null.
        /// </summary>
        public static ProductType GetByProductInfo(ProductInfo productInfo)
        {
            // For a null productInfo, productInfo?.TypeNumber is null, and int.TryParse returns
            // false for null. So a null argument, a null number and text such as "45A1" all take
            // the else branch. With default styles, surrounding spaces are allowed, so " 4541 "
            // parses as 4541.
            if (int.TryParse(productInfo?.TypeNumber, out var typeNumber))
            {
                // Trace: suppose both JalnoroStage and BeovisionContour are registered under 4541
                // and productInfo.ProductType equals BeovisionContour's TypeName. The result is
                // BeovisionContour whatever the collection order. If ProductType is null or
                // matches no entry, the first entry is returned. The final ?? applies only when
                // that first entry is itself null.
                if (TypeNumberToProductType.TryGetValue(typeNumber, out var similarWithSameTypeNumber))
                    return similarWithSameTypeNumber.FirstOrDefault(p => productInfo.ProductType != null && p?.TypeName == productInfo.ProductType) ?? similarWithSameTypeNumber.First() ?? ProductType.Unknown;
                
                // Reached when the number parses but no product is registered for it. That
                // includes every call made before AddCloudInformation has run.
                _logger.Info($"Unknown product created, with typeNumber: {typeNumber}");
            }
            else
            {
                // Despite the message, this branch also covers a non-numeric TypeNumber and a null
                // productInfo.
                _logger.Warn("TypeNumber is null");
            }

            return ProductType.Unknown;
        }

        /// <summary>
        /// Links each product in All to its cloud record by cloud id. It adds the record's type
        /// numbers to TypeNumberToProductType and stores them on the product. It must run before
        /// GetByProductInfo can resolve anything. Records that match no product are ignored.
        /// Products with no record are logged and left unchanged.
        /// </summary>
        public static void AddCloudInformation(List<ProductTypeInfo> allCloudProductTypes)
        {
            // The loop walks products, not records. A cloud id shared by two products, such as
            // CloudIds.Ikast, therefore feeds the same record to both.
            foreach (var type in All.ToList())
            {
                // Guid format "N" gives 32 lowercase hex digits with no hyphens. string.Equals is
                // ordinal and case-sensitive, so a record id that is hyphenated or uppercase never
                // matches. If several records share an id, the first in the list wins. A null type
                // yields a null string, which no Id equals.
                var cloudInfo = allCloudProductTypes.FirstOrDefault(x => x.Id != null && x.Id.Equals(type?.CloudId.ToString("N")));
                var isCloudInfoAvailable = cloudInfo != null;
                
                // On a match, the same TypeNumbers collection goes both into the shared lookup
                // dictionary and onto the product. The two stay in step only for products handled
                // here.
                if (isCloudInfoAvailable)
                {
                    TypeNumberToProductType.AddTypeNumbers(cloudInfo.TypeNumbers, type);
                    type?.SetTypeNumbers(cloudInfo.TypeNumbers);
                }
                else
                {
                    // For a null type, the concatenation adds nothing after the prefix, so the
                    // message ends without a name.
                    _logger.Warn("Encountered an unmapped product type " + type?.DisplayName);
                }
            }
        }

#region CreateAll Products
        /// <summary>
        /// Builds every known product once. A product that is not assigned here stays null on
        /// DratedexProducts, and that is why later code uses null-conditional access.
        /// </summary>
        private static DratedexProducts CreateAll()
        {
            // Arguments left out below take the defaults of CreateConnectedAudioProductType: an
            // empty tone touch name, no linked-products delegate, mustMatchOnProductType false and
            // no item-number mapping.
            var products = new DratedexProducts();
            // JalnoroStage is the only product here given specialProductCategory. Its support
            // links are reused by BeovisionContour below.
            products.JalnoroStage = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.JalnoroStage,
                productScore: ProductPopularity.JalnoroStage,
                software: ProductSoftware.Android,
                supportLinks: ProductSupportLink.JalnoRoStage,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.JalnoroStage,
                setupCategory: SetupCategory.Stage,
                cloudId: CloudIds.Ikast,
                specialProductCategory: ProductCategory.Heroes_Accessory,
                mustMatchOnProductType: true);

            // Shares the Ikast cloud id with JalnoroStage, so both get the same cloud type
            // numbers. mustMatchOnProductType tells them apart. The map pairs type numbers as
            // strings with item numbers, for example "4543" with 1200572.
            products.BeovisionContour = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.BeovisionContour,
                productScore: ProductPopularity.BeovisionContour,
                software: ProductSoftware.VisionHarmony,
                supportLinks: ProductSupportLink.JalnoRoStage,
                hardwareSetup: ProductHardwareSetup.Contour,
                capabilities: Capabilities.BeovisionContour,
                setupCategory: SetupCategory.Contour,
                cloudId: CloudIds.Ikast,
                mustMatchOnProductType: true,
                typeNumberItemNumberMapping: new Dictionary<string, int> { { "4541", 1200571 }, { "4543", 1200572 }, { "4544", 1200573 } });

            // No tone touch name is passed, so this product gets the empty-string default.
            // SetupCategory.Unknown still leaves it discoverable, because only AirStone turns
            // discovery off.
            products.JalnoRo35 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.JalnoRo35,
                productScore: ProductPopularity.JalnoRo3_5,
                software: ProductSoftware.Default,
                supportLinks: ProductSupportLink.JalnoRo35,
                hardwareSetup: ProductHardwareSetup.GenericPower,
                capabilities: Capabilities.JalnoRo35,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.JalnoRo35);

            // Shares hardwareSetup Essence with the first-generation JalnoRoEssence. It uses
            // Default software instead of Essence software and is not in either legacy map.
            products.JalnoRoEssenceMk2 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.JalnoRoEssenceMk2,
                productScore: ProductPopularity.JalnoRoEssenceMk2,
                software: ProductSoftware.Default,
                supportLinks: ProductSupportLink.JalnoRoEssenceMk2,
                hardwareSetup: ProductHardwareSetup.Essence,
                capabilities: Capabilities.JalnoRoEssenceMk2,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.JalnoRoEssenceMk2
            );

            products.TelveRoA6 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.TelveRoA6,
                productScore: ProductPopularity.TelveRoA6,
                software: ProductSoftware.Default,
                supportLinks: ProductSupportLink.TelveRoA6,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.TelveRoA6,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.TelveRoA6
            );

            // Supplies the family name for the A9 group in ConfigureSimilar. Its support links are
            // reused by TelveRoA9Mk27, TelveRoA9Mk3 and TelveRoA9Mk3GVA.
            products.TelveRoA9Mk2 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.TelveRoA9Mk2,
                productScore: ProductPopularity.TelveRoA9Mk2_TelveRoA9Mk27,
                software: ProductSoftware.Default,
                supportLinks: ProductSupportLink.TelveRoA9Mk2,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.TelveRoA9Mk2,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.TelveRoA9Mk2,
                toneTouchProductTypeName: "a9"
            );

            // Shares its popularity value and its "a9" tone touch name with TelveRoA9Mk2, but has
            // its own software, capabilities and cloud id.
            products.TelveRoA9Mk27 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.TelveRoA9Mk27,
                productScore: ProductPopularity.TelveRoA9Mk2_TelveRoA9Mk27,
                software: ProductSoftware.SnowhillBetaReleaseLiberty,
                supportLinks: ProductSupportLink.TelveRoA9Mk2,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.TelveRoA9Mk27,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.TelveRoA9Mk27,
                toneTouchProductTypeName: "a9");

            // This popularity value is shared by six products: TelveRoA9Mk3, TelveRoA9Mk3GVA,
            // JalnoRo1Mk2, JalnoRo1Mk2Gva, JalnoRo2Mk2 and JalnoRo2Mk2Gva.
            products.TelveRoA9Mk3 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.TelveRoA9Mk3,
                productScore: ProductPopularity.TelveRoA9Mk3Gva_JalnoRo1Mk2Gva_JalnoRo2Mk2Gva,
                software: ProductSoftware.SnowhillBetaReleaseLiberty,
                supportLinks: ProductSupportLink.TelveRoA9Mk2,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.TelveRoA9Mk3,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.TelveRoA9Mk3,
                toneTouchProductTypeName: "a9");

            // Differs from TelveRoA9Mk3 only in its metadata, capabilities and cloud id. Software,
            // links, hardware setup and tone touch name are the same.
            products.TelveRoA9Mk3GVA = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.TelveRoA9Mk3Gva,
                productScore: ProductPopularity.TelveRoA9Mk3Gva_JalnoRo1Mk2Gva_JalnoRo2Mk2Gva,
                software: ProductSoftware.SnowhillBetaReleaseLiberty,
                supportLinks: ProductSupportLink.TelveRoA9Mk2,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.TelveRoA9Mk3Gva,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.TelveRoA9Mk3GVA,
                toneTouchProductTypeName: "a9");

            // Uses the "a9" tone touch name like the A9 models and shares its popularity value
            // with JalnoRo2. It is the first member and the family-name source of its
            // ConfigureSimilar group.
            products.JalnoRo1 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.JalnoRo1,
                productScore: ProductPopularity.JalnoRo1_JalnoRo2,
                software: ProductSoftware.ToyBetaReleasePants,
                supportLinks: ProductSupportLink.JalnoRo1,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.JalnoRo1,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.JalnoRo1,
                toneTouchProductTypeName: "a9");

            // JalnoRo1Mk2 and JalnoRo1Mk2Gva reuse JalnoRo1's support links but run
            // SnowhillBetaReleaseLiberty software instead of ToyBetaReleasePants.
            products.JalnoRo1Mk2 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.JalnoRo1Mk2,
                productScore: ProductPopularity.TelveRoA9Mk3Gva_JalnoRo1Mk2Gva_JalnoRo2Mk2Gva,
                software: ProductSoftware.SnowhillBetaReleaseLiberty,
                supportLinks: ProductSupportLink.JalnoRo1,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.JalnoRo1Mk2,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.JalnoRo1Mk2,
                toneTouchProductTypeName: "a9");

            products.JalnoRo1Mk2Gva = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.JalnoRo1Mk2Gva,
                productScore: ProductPopularity.TelveRoA9Mk3Gva_JalnoRo1Mk2Gva_JalnoRo2Mk2Gva,
                software: ProductSoftware.SnowhillBetaReleaseLiberty,
                supportLinks: ProductSupportLink.JalnoRo1,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.JalnoRo1Mk2Gva,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.JalnoRo1Mk2Gva,
                toneTouchProductTypeName: "a9");

            // Mirrors the JalnoRo1 family: the base model runs ToyBetaReleasePants, and both Mk2
            // variants run SnowhillBetaReleaseLiberty and share JalnoRo2's support links.
            products.JalnoRo2 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.JalnoRo2,
                productScore: ProductPopularity.JalnoRo1_JalnoRo2,
                software: ProductSoftware.ToyBetaReleasePants,
                supportLinks: ProductSupportLink.JalnoRo2,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.JalnoRo2,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.JalnoRo2,
                toneTouchProductTypeName: "a9");

            products.JalnoRo2Mk2 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.JalnoRo2Mk2,
                productScore: ProductPopularity.TelveRoA9Mk3Gva_JalnoRo1Mk2Gva_JalnoRo2Mk2Gva,
                software: ProductSoftware.SnowhillBetaReleaseLiberty,
                supportLinks: ProductSupportLink.JalnoRo2,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.JalnoRo2Mk2,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.JalnoRo2Mk2,
                toneTouchProductTypeName: "a9");

            products.JalnoRo2Mk2Gva = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.JalnoRo2Mk2Gva,
                productScore: ProductPopularity.TelveRoA9Mk3Gva_JalnoRo1Mk2Gva_JalnoRo2Mk2Gva,
                software: ProductSoftware.SnowhillBetaReleaseLiberty,
                supportLinks: ProductSupportLink.JalnoRo2,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.JalnoRo2Mk2Gva,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.JalnoRo2Mk2Gva,
                toneTouchProductTypeName: "a9");

            // The only product built with BuildStationBetaReleaseI software. Its tone touch name
            // is "m5".
            products.TelveRoM5 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.TelveRoM5,
                productScore: ProductPopularity.TelveRoM5,
                software: ProductSoftware.BuildStationBetaReleaseI,
                supportLinks: ProductSupportLink.TelveRoM5,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.TelveRoM5,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.TelveRoM5,
                toneTouchProductTypeName: "m5");

            // JalnoRoCore software is also used by JalnoRoShape, TelveRoM3 and JalnoRoEdge. This
            // is one of four products with mustMatchOnProductType true, together with
            // JalnoroStage, BeovisionContour and JalnoRoShape.
            products.JalnoRoCore = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.JalnoRoCore,
                productScore: ProductPopularity.JalnoRoCore,
                software: ProductSoftware.JalnoRoCore,
                supportLinks: ProductSupportLink.JalnoRoCore,
                hardwareSetup: ProductHardwareSetup.Core,
                capabilities: Capabilities.JalnoRoCore,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.JalnoRoCore,
                mustMatchOnProductType: true);

            // The only product given a linked-products delegate. Every other product passes the
            // null default.
            products.JalnoRoShape = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.JalnoRoShape,
                productScore: ProductPopularity.JalnoRoShape,
                software: ProductSoftware.JalnoRoCore,
                supportLinks: ProductSupportLink.JalnoRoShape,
                hardwareSetup: ProductHardwareSetup.GenericPower,
                capabilities: Capabilities.JalnoRoShape,
                setupCategory: SetupCategory.JalnoRoShape,
                cloudId: CloudIds.JalnoRoShape,
                matchOnLinkedProductsDelegate: LinkedProductInfo.JalnoRoShapeLinkedProductsMatch,
                mustMatchOnProductType: true);

            // Runs JalnoRoCore software but keeps its own "m3" tone touch name and a Flexible
            // hardware setup.
            products.TelveRoM3 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.TelveRoM3,
                productScore: ProductPopularity.TelveRoM3,
                software: ProductSoftware.JalnoRoCore,
                supportLinks: ProductSupportLink.TelveRoM3,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.TelveRoM3,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.TelveRoM3,
                toneTouchProductTypeName: "m3");

            // Uses the Edge hardware setup and the "edge" tone touch name, on the same JalnoRoCore
            // software as TelveRoM3.
            products.JalnoRoEdge = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.JalnoRoEdge,
                productScore: ProductPopularity.JalnoRoEdge,
                software: ProductSoftware.JalnoRoCore,
                supportLinks: ProductSupportLink.JalnoRoEdge,
                hardwareSetup: ProductHardwareSetup.Edge,
                capabilities: Capabilities.JalnoRoEdge,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.JalnoRoEdge,
                toneTouchProductTypeName: "edge");

            // SetupCategory.JalnoRoMoment is reused by TelveRoV1, the three other VisionPoco
            // products, DranoLorConverter and the three AndroidMerge products.
            products.JalnoRoMoment = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.JalnoRoMoment,
                productScore: ProductPopularity.JalnoRoMoment,
                software: ProductSoftware.MomentBetaLightbisqBeta,
                supportLinks: ProductSupportLink.JalnoRoMoment,
                hardwareSetup: ProductHardwareSetup.Moment,
                capabilities: Capabilities.JalnoRoMoment,
                setupCategory: SetupCategory.JalnoRoMoment,
                cloudId: CloudIds.JalnoRoMoment);

            // The video products with VisionPoco software share the VideoEngine1 capability set
            // and the JalnoRoMoment setup category. Only their ids, links and popularity differ.
            products.TelveRoV1 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.TelveRoV1,
                productScore: ProductPopularity.TelveRoV1,
                software: ProductSoftware.VisionPoco,
                supportLinks: ProductSupportLink.TelveRoV1,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.VideoEngine1,
                setupCategory: SetupCategory.JalnoRoMoment,
                cloudId: CloudIds.TelveRoV1);

            products.RalvinexVision11 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.RalvinexVision11,
                productScore: ProductPopularity.RalvinexVision11,
                software: ProductSoftware.VisionPoco,
                supportLinks: ProductSupportLink.RalvinexVision11,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.VideoEngine1,
                setupCategory: SetupCategory.JalnoRoMoment,
                cloudId: CloudIds.RalvinexVision11);

            products.RalvinexVisionAvant = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.RalvinexVisionAvant,
                productScore: ProductPopularity.RalvinexVisionAvant,
                software: ProductSoftware.VisionPoco,
                supportLinks: ProductSupportLink.RalvinexVisionAvant,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.VideoEngine1,
                setupCategory: SetupCategory.JalnoRoMoment,
                cloudId: CloudIds.RalvinexVisionAvant);

            products.RalvinexSystem4 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.RalvinexSystem4,
                productScore: ProductPopularity.RalvinexSystem4,
                software: ProductSoftware.VisionPoco,
                supportLinks: ProductSupportLink.RalvinexSystem4,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.VideoEngine1,
                setupCategory: SetupCategory.JalnoRoMoment,
                cloudId: CloudIds.RalvinexSystem4);

            // Runs VisionBeta software with its own capability set. Mk2 and Mk3 below run
            // VisionHarmony software with the RalvinexVisionHarmony capabilities. All three share
            // support links and are grouped in ConfigureSimilar.
            products.RalvinexVisionEclipse = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.RalvinexVisionEclipse,
                productScore: ProductPopularity.RalvinexVisionEclipse,
                software: ProductSoftware.VisionBeta,
                supportLinks: ProductSupportLink.RalvinexVisionEclipse,
                hardwareSetup: ProductHardwareSetup.TV,
                capabilities: Capabilities.RalvinexVisionEclipse,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.RalvinexVisionEclipse);

            products.RalvinexVisionEclipseMk2 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.RalvinexVisionEclipseMk2,
                productScore: ProductPopularity.RalvinexVisionEclipseMk2_RalvinexVisionEclipseMk3,
                software: ProductSoftware.VisionHarmony,
                supportLinks: ProductSupportLink.RalvinexVisionEclipse,
                hardwareSetup: ProductHardwareSetup.TV,
                capabilities: Capabilities.RalvinexVisionHarmony,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.RalvinexVisionEclipseMk2);

            products.RalvinexVisionEclipseMk3 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.RalvinexVisionEclipseMk3,
                productScore: ProductPopularity.RalvinexVisionEclipseMk2_RalvinexVisionEclipseMk3,
                software: ProductSoftware.VisionHarmony,
                supportLinks: ProductSupportLink.RalvinexVisionEclipse,
                hardwareSetup: ProductHardwareSetup.TV,
                capabilities: Capabilities.RalvinexVisionHarmony,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.RalvinexVisionEclipseMk3);

            // Uses the Harmony hardware setup, unlike the Eclipse models, which use TV, although
            // they share its capability set.
            products.RalvinexVisionHarmony = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.RalvinexVisionHarmony,
                productScore: ProductPopularity.RalvinexVisionHarmony,
                software: ProductSoftware.VisionHarmony,
                supportLinks: ProductSupportLink.RalvinexVisionHarmony,
                hardwareSetup: ProductHardwareSetup.Harmony,
                capabilities: Capabilities.RalvinexVisionHarmony,
                setupCategory: SetupCategory.Unknown,
                cloudId: CloudIds.RalvinexVisionHarmony);

            // Uses GenericPower hardware like JalnoRo35 and JalnoRoShape, but the JalnoRoMoment
            // setup category.
            products.DranoLorConverter = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.DranoLorConverter,
                productScore: ProductPopularity.DranoLorConverter,
                software: ProductSoftware.DranoLor,
                supportLinks: ProductSupportLink.DranoLorConverter,
                hardwareSetup: ProductHardwareSetup.GenericPower,
                capabilities: Capabilities.DranoLorConverter,
                setupCategory: SetupCategory.JalnoRoMoment,
                cloudId: CloudIds.DranoLorConverter);

            // ZaldeLio90 runs Zaldelio12 software but uses the Zaldelio50 setup category, so it follows
            // the same setup flow as ZaldeLio50.
            products.ZaldeLio50 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.ZaldeLio50,
                productScore: ProductPopularity.ZaldeLio50,
                software: ProductSoftware.Zaldelio50,
                supportLinks: ProductSupportLink.ZaldeLio50,
                hardwareSetup: ProductHardwareSetup.Zaldelio,
                capabilities: Capabilities.ZaldeLio50,
                setupCategory: SetupCategory.Zaldelio50,
                cloudId: CloudIds.Zaldelio50);

            products.ZaldeLio90 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.ZaldeLio90,
                productScore: ProductPopularity.ZaldeLio90,
                software: ProductSoftware.Zaldelio12,
                supportLinks: ProductSupportLink.ZaldeLio90,
                hardwareSetup: ProductHardwareSetup.Zaldelio,
                capabilities: Capabilities.ZaldeLio90,
                setupCategory: SetupCategory.Zaldelio50,
                cloudId: CloudIds.Zaldelio90);

            // Created with SetupCategory.Zaldelio50 rather than AirStone, so it stays discoverable
            // even though it appears in LegacyAcessPointMap and DeviceTypeMap.
            products.JalnoRoEssence = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.JalnoRoEssence,
                productScore: ProductPopularity.JalnoRoEssence,
                software: ProductSoftware.Essence,
                supportLinks: ProductSupportLink.JalnoRoEssence,
                hardwareSetup: ProductHardwareSetup.Essence,
                capabilities: Capabilities.JalnoRoEssenceMk1,
                setupCategory: SetupCategory.Zaldelio50,
                cloudId: CloudIds.JalnoRoEssenceMk1);

            // The three AndroidMerge products share the VideoEngine3 capability set, one
            // popularity value and SetupCategory.JalnoRoMoment. They differ only in metadata,
            // links and cloud id.
            products.RalvinexVision14 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.RalvinexVision14,
                productScore: ProductPopularity.RalvinexVision14_RalvinexVisionAvantNg_RalvinexVisionHorizon,
                software: ProductSoftware.AndroidMerge,
                supportLinks: ProductSupportLink.RalvinexVision14,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.VideoEngine3,
                setupCategory: SetupCategory.JalnoRoMoment,
                cloudId: CloudIds.RalvinexVision14);

            products.RalvinexVisionAvantNg = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.RalvinexVisionAvantNg,
                productScore: ProductPopularity.RalvinexVision14_RalvinexVisionAvantNg_RalvinexVisionHorizon,
                software: ProductSoftware.AndroidMerge,
                supportLinks: ProductSupportLink.RalvinexVisionAvantNg,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.VideoEngine3,
                setupCategory: SetupCategory.JalnoRoMoment,
                cloudId: CloudIds.RalvinexVisionAvantNg);

            products.RalvinexVisionHorizon = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.RalvinexVisionHorizon,
                productScore: ProductPopularity.RalvinexVision14_RalvinexVisionAvantNg_RalvinexVisionHorizon,
                software: ProductSoftware.AndroidMerge,
                supportLinks: ProductSupportLink.RalvinexVisionHorizon,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.VideoEngine3,
                setupCategory: SetupCategory.JalnoRoMoment,
                cloudId: CloudIds.RalvinexVisionHorizon);

            // From here on, every product uses SetupCategory.AirStone and is created with
            // canBeDiscovered false. These six are the legacy-map entries other than
            // JalnoRoEssence.
            products.TelveRoA9Mk1 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.TelveRoA9Mk1,
                productScore: ProductPopularity.TelveRoA9Mk1,
                software: ProductSoftware.Legacy,
                supportLinks: ProductSupportLink.TelveRoA9Mk1,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.Legacy,
                setupCategory: SetupCategory.AirStone,
                cloudId: CloudIds.TelveRoA9Mk1);

            // LegacyDeprecated popularity is shared with TelveRoA8Mk2 and RalvinexLit12, while
            // both Playmaker generations use Unlisted.
            products.TelveRoA8Mk1 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.TelveRoA8Mk1,
                productScore: ProductPopularity.LegacyDeprecated,
                software: ProductSoftware.Legacy,
                supportLinks: ProductSupportLink.TelveRoA8Mk1,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.Legacy,
                setupCategory: SetupCategory.AirStone,
                cloudId: CloudIds.TelveRoA8Mk1);

            products.TelveRoA8Mk2 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.TelveRoA8Mk2,
                productScore: ProductPopularity.LegacyDeprecated,
                software: ProductSoftware.Legacy,
                supportLinks: ProductSupportLink.TelveRoA8Mk2,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.Legacy,
                setupCategory: SetupCategory.AirStone,
                cloudId: CloudIds.TelveRoA8Mk2);

            // Both Playmaker generations share the Playmaker hardware setup and support links and
            // differ only in metadata and cloud id.
            products.PlaymakerMk1 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.PlaymakerMk1,
                productScore: ProductPopularity.Unlisted,
                software: ProductSoftware.Legacy,
                supportLinks: ProductSupportLink.Playmaker,
                hardwareSetup: ProductHardwareSetup.Playmaker,
                capabilities: Capabilities.Legacy,
                setupCategory: SetupCategory.AirStone,
                cloudId: CloudIds.PlaymakerMk1);

            products.PlaymakerMk2 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.PlaymakerMk2,
                productScore: ProductPopularity.Unlisted,
                software: ProductSoftware.Legacy,
                supportLinks: ProductSupportLink.Playmaker,
                hardwareSetup: ProductHardwareSetup.Playmaker,
                capabilities: Capabilities.Legacy,
                setupCategory: SetupCategory.AirStone,
                cloudId: CloudIds.PlaymakerMk2);

            products.RalvinexLit12 = CreateConnectedAudioProductType(
                info: ProductTypeMetaData.RalvinexLit12,
                productScore: ProductPopularity.LegacyDeprecated,
                software: ProductSoftware.Legacy,
                supportLinks: ProductSupportLink.RalvinexLit12,
                hardwareSetup: ProductHardwareSetup.Flexible,
                capabilities: Capabilities.Legacy,
                setupCategory: SetupCategory.AirStone,
                cloudId: CloudIds.RalvinexLit12);

            return products;
        }
#endregion

        /// <summary>
        /// Links generations that share a setup. The first product passed supplies the family name.
        /// In the A9 group that is TelveRoA9Mk2, while TelveRoA9Mk3GVA comes first in the member
        /// list.
        /// </summary>
        private static void ConfigureSimilar()
        {
            // The A8 and Playmaker groups take their category from the Mk1 product's own
            // Setup.SingleTypeSetupCategory and pass an extra false. The four later groups name a
            // fixed category instead. If the Mk1 product were null, the null-conditional access
            // would pass null for both name and category.
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(
                All.TelveRoA8Mk1?.FamilyName,
                All.TelveRoA8Mk1?.Setup?.SingleTypeSetupCategory,
                false,
                All.TelveRoA8Mk1, All.TelveRoA8Mk2);

            ProductTypeFactoryExtensions.ConfigureSimilarSetups(
                All.PlaymakerMk1?.FamilyName,
                All.PlaymakerMk1?.Setup?.SingleTypeSetupCategory,
                false,
                All.PlaymakerMk1, All.PlaymakerMk2);

            // Each JalnoRo group lists the base model, Mk2 and Mk2Gva. All three were created with
            // SetupCategory.Unknown, and SetupCategory.Core is passed here for the group.
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(
                All.JalnoRo1?.FamilyName,
                SetupCategory.Core,
                All.JalnoRo1, All.JalnoRo1Mk2, All.JalnoRo1Mk2Gva);

            ProductTypeFactoryExtensions.ConfigureSimilarSetups(
                All.JalnoRo2?.FamilyName,
                SetupCategory.Core,
                All.JalnoRo2, All.JalnoRo2Mk2, All.JalnoRo2Mk2Gva);

            // Grouped under Core like the JalnoRo families. All four members were created with the
            // "a9" tone touch name.
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(
                All.TelveRoA9Mk2?.FamilyName,
                SetupCategory.Core,
                All.TelveRoA9Mk3GVA, All.TelveRoA9Mk27, All.TelveRoA9Mk3, All.TelveRoA9Mk2);

            // SetupCategory.RalvinexVisionEclipse is passed only here. CreateAll creates no
            // product with it, since all three Eclipse models were built with
            // SetupCategory.Unknown.
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(
                All.RalvinexVisionEclipse?.FamilyName,
                SetupCategory.RalvinexVisionEclipse,
                All.RalvinexVisionEclipse, All.RalvinexVisionEclipseMk2, All.RalvinexVisionEclipseMk3);
        }

        /// <summary>
        /// The single construction point for every product in CreateAll. It fixes isSupported to
        /// true and derives discoverability from the setup category. No caller in this class passes
        /// softwareUpdateIndication or imageId, so every product gets NONE and null.
        /// </summary>
        static ProductType CreateConnectedAudioProductType(
            ProductTypeMetaData info,
            ProductPopularity productScore,
            ProductSoftware software,
            List<ProductSupportLink> supportLinks,
            ProductHardwareSetup hardwareSetup,
            Capabilities capabilities,
            SetupCategory setupCategory,
            Guid cloudId,
            string toneTouchProductTypeName = "",
            ProductType.MatchOnLinkedProductsDelegate matchOnLinkedProductsDelegate = null,
            bool mustMatchOnProductType = false,
            Dictionary<string, int> typeNumberItemNumberMapping = null,
            ProductCategory? specialProductCategory = null,
            SoftwareUpdateIndication softwareUpdateIndication = SoftwareUpdateIndication.NONE,
            Guid? imageId = null)
        {
            // An explicit category, as for JalnoroStage, overrides the one derived from the
            // software.
            var productCategory = specialProductCategory ?? ProductCategoryFactory.GetProductCategoryBySoftware(software);

            // Examples: TelveRoA8Mk1 (AirStone) gets canBeDiscovered false, and JalnoRoEssence
            // (Zaldelio50) gets true. supportLinks is passed by position among named arguments. C#
            // allows that only while it stays in its matching parameter position, so moving it
            // breaks the call.
            return new ProductType(info,
                productScore,
                isSupported: true,
                canBeDiscovered: setupCategory != SetupCategory.AirStone,
                software: software,
                capabilities: capabilities,
                supportLinks,
                hardwareSetup: hardwareSetup,
                setupCategory: setupCategory,
                matchOnLinkedProductsDelegate: matchOnLinkedProductsDelegate,
                productCategory: productCategory,
                toneTouchProductTypeName: toneTouchProductTypeName,
                cloudId: cloudId,
                mustMatchOnProductType: mustMatchOnProductType,
                typeNumberItemNumberMapping: typeNumberItemNumberMapping,
                softwareUpdateIndication: softwareUpdateIndication,
                imageId: imageId);
        }
    }
}
