/*
 * Builds the static catalog of portable audio product types and resolves incoming device
 * descriptions to one of them: a product info record, a discovered product, or a BLE name. Type
 * initialization first creates every ProductType through CreateAll. The static constructor then
 * creates the empty type-number map and groups related models with ConfigureSimilar. In this
 * class, only AddCloudInformation fills that map: it matches each type's CloudId against cloud
 * records, registers the cloud's type numbers, and then lets ConfigureRest build the play and
 * Baldwin enum maps from the registered types. The lookups all read the shared map, so with
 * nothing registered they return ProductType.Unknown, or null for a null discovered product.
 */
using System.Linq;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Common;
using OneApp.Core.Models;
using static OneApp.Core.Models.CloudIds;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Logging;
using OneApp.SharedPlatforms.Factories;
using OneApp.SharedPortableAudio.Models;
using System.Collections.Generic;
using OneApp.Core.Models.Product.Configurations;
using System;

namespace OneApp.SharedPortableAudio.Factories
{
    /// <summary>
    /// Every member is static, so the catalog and the lookup maps are process-wide and shared by
    /// all callers. The explicit static constructor means initialization happens on first use of
    /// any static member.
    /// </summary>
    public class PortableAudioProductTypeFactory : PortableAudioProductTypeFactoryBase
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PortableAudioProductTypeFactory));

        /// <summary>
        /// Set by a static property initializer, which C# runs in declaration order before the
        /// static constructor body, so All is complete by the time ConfigureSimilar reads it.
        /// Nothing in this class reassigns it; later steps change the ProductType objects it holds,
        /// through SetTypeNumbers, rather than the set itself.
        /// </summary>
        public static PortableAudioProducts All { get; private set; } = CreateAll();

        /// <summary>
        /// Runs once, after _logger and All have been initialized. It creates the map that
        /// AddCloudInformation and every lookup depend on, and it sets up the family groups, which
        /// need only All and no cloud data.
        /// </summary>
        static PortableAudioProductTypeFactory()
        {
            // Until this assignment TypeNumberToProductType is null, so anything reached from
            // CreateAll must not touch it.
            TypeNumberToProductType = new Dictionary<int, ICollection<ProductType>>();
            // Must come after the initializer of All, because it reads All's members. Running it
            // here means the family groups exist before any lookup or AddCloudInformation call.
            ConfigureSimilar();
        }

        /// <summary>
        /// Public and mutable. Keys are parsed numeric type numbers, and each value holds the types
        /// registered under that number. Several types can share one number, which is why
        /// GetByProductInfo can choose among them by TypeName, and one type can appear under
        /// several numbers. Leading zeros are lost in the key, so type numbers "0042" and "42" both
        /// reach key 42.
        /// </summary>
        public static Dictionary<int, ICollection<ProductType>> TypeNumberToProductType { get; }

        /// <summary>
        /// Expression-bodied with a fixed literal, so each read returns the same string.
        /// </summary>
        public static string PlayProductItemNumber => "0000000";

        /// <summary>
        /// Resolves a product info record by its type number and then, when several types share
        /// that number, by its ProductType name. Returns ProductType.Unknown when the record is
        /// null, when its TypeNumber is not an Int32, or when the number is not registered.
        /// </summary>
        public static ProductType GetByProductInfo(
            ProductInfo productInfo)
        {
            // int.TryParse allows surrounding whitespace and a sign, and fails on null, empty,
            // non-digit or out-of-range text. For example, "99999999999" exceeds Int32, so it ends
            // at Unknown without any log entry.
            if (int.TryParse(productInfo?.TypeNumber, out var typeNumber))
            {
                if (TypeNumberToProductType.TryGetValue(typeNumber, out var productTypes))
                {
                    // The name match is ordinal and case-sensitive. Example: number 42 is
                    // registered with types named "x" and then "y". ProductType "y" returns the
                    // second type, while null or "Y" falls back to the first one registered.
                    return productTypes.FirstOrDefault(p => productInfo.ProductType != null && p.TypeName == productInfo.ProductType) ??
                           productTypes.First();
                }

                // A number that parses but has no entry is logged here and then falls through to
                // Unknown, the same result as a number that does not parse.
                _logger.Info($"Unknown product created, with typeNumber: {typeNumber}");

                _logger.Warn($"TypeNumber is null");
            }

            // Reached for a null record, an unparsable number, or an unregistered number; it never
            // returns null.
            return ProductType.Unknown;
        }

        /// <summary>
        /// Resolves a discovered product. It prefers the type number and uses the BLE name only
        /// when the number is missing or not an integer. Unlike GetByProductInfo, it never looks at
        /// a product type name.
        /// </summary>
        public static ProductType GetByFoundProduct(IFoundProduct foundProduct)
        {
            if (foundProduct == null)
            {
                // Null input gives null rather than ProductType.Unknown, so callers must check for
                // both.
                return null;
            }

            ProductType productType = null;

            // A parsed number decides on its own. An unregistered number returns Unknown from
            // GetByTypeNumber without trying the BLE name, and the warning below is not written.
            if (int.TryParse(foundProduct.TypeNumber, out var typenumber))
            {
                return GetByTypeNumber(typenumber);
            }

            // if typeNumber is not available
            productType = GetByBleProductName(foundProduct.BLEName);

            // Only the BLE-name path reaches this check. GetByBleProductName as written returns
            // Unknown, not null, when nothing matches, so Unknown is what triggers the warning.
            if (productType == null || productType == ProductType.Unknown)
            {
                // The placeholder keeps the log readable when the number is null or empty; a
                // non-numeric number such as "abc" is logged as given.
                var typeNumber = string.IsNullOrEmpty(foundProduct.TypeNumber) ? "[No type number]" : foundProduct.TypeNumber;

                _logger.Warn($"Trying to get product type for typeNumber/bleName, but doesn't exist as portable speaker; typeNumber={typeNumber}, bleName={foundProduct.BLEName}, serial={foundProduct.Serial}");            
            }

            // Returns whatever the BLE lookup gave, Unknown included.
            return productType;
        }

        /// <summary>
        /// Matches a BLE advertised name against the types in TypeNumberToProductType only. It
        /// therefore returns Unknown for any name while that map is empty, for example before
        /// AddCloudInformation has run.
        /// </summary>
        public static ProductType GetByBleProductName(string bleFriendlyName)
        {
            if (string.IsNullOrEmpty(bleFriendlyName))
            {
                // A null or empty name returns Unknown without any search.
                return ProductType.Unknown;
            }

            // Works in two stages. First, the candidates are the types whose BleName appears
            // anywhere in the given name, ignoring case. Second, it returns the first candidate,
            // in the map's enumeration order, that has Group None or a BleName equal to the whole
            // name, compared with case. Example: for a type with BleName "Abc" and a group other
            // than None, "abc 12" passes the first stage but fails the second, giving Unknown,
            // while "Abc" returns the type. A type listed under several numbers is only a repeated
            // candidate.
            return TypeNumberToProductType.SelectMany(x=> x.Value).Where(x =>bleFriendlyName.IndexOf(x.BleName, StringComparison.InvariantCultureIgnoreCase) > -1).ToList().FirstOrDefault(x => x.Group == ProductGroup.None || x.BleName == bleFriendlyName) ?? ProductType.Unknown;
        }

        /// <summary>
        /// The plain number lookup used by GetByFoundProduct. It ignores names and takes the first
        /// type registered under the number.
        /// </summary>
        private static ProductType GetByTypeNumber(int typeNumber)
        {
            if (!TypeNumberToProductType.TryGetValue(typeNumber, out var productList))
            {
                // Same log text as GetByProductInfo, so both lookups report unregistered numbers
                // alike.
                _logger.Info($"Unknown product created, with typeNumber: {typeNumber}");

                return ProductType.Unknown;
            }

            // FirstOrDefault yields null, not Unknown, if the collection stored for the number is
            // empty.
            return productList.FirstOrDefault();
        }

        /// <summary>
        /// Add cloud information to all ProductType's in the factory if they match the list provided.
        /// </summary>
        public static void AddCloudInformation(List<ProductTypeInfo> allCloudProductTypes)
        {
            // Iterates a snapshot of All, so each catalog type is checked once. Cloud records that
            // match no catalog type are ignored. Lookups find nothing until this has run, and each
            // call ends by rebuilding the enum maps.
            foreach (var type in All.ToList())
            {
                // Ids are compared with the Guid's "N" format: 32 lowercase hex digits with no
                // hyphens or braces. So 1b4e28ba-2fa1-11d2-883f-0016d3cca427 is matched as
                // 1b4e28ba2fa111d2883f0016d3cca427, and an Id written with hyphens or capitals
                // does not match. If several records share an Id, the first one wins. A null list
                // throws ArgumentNullException here, from Enumerable.FirstOrDefault, on the first
                // type.
                var cloudType = allCloudProductTypes.FirstOrDefault(x => x.Id.Equals(type.CloudId.ToString("N")));
                if (cloudType != null)
                {
                    // The shared map is updated before the type itself, and both receive the same
                    // numbers from the cloud record. A lookup through any of those numbers can
                    // then return this type.
                    TypeNumberToProductType.AddTypeNumbers(cloudType.TypeNumbers, type);
                    type.SetTypeNumbers(cloudType.TypeNumbers);
                }
                else
                {
                    // An unmatched type is not added to the map here, so the lookups cannot return
                    // it and ConfigureRest leaves it out of both enum maps. The loop then
                    // continues with the next type.
                    _logger.Warn("Encountered an unmapped product type " + type.DisplayName);
                }
            }

            // Runs once, after the loop, because it reads the registrations just made. If nothing
            // matched at all, the play map holds only the entry that HandleProductExceptions adds,
            // and the Baldwin map is empty.
            ConfigureRest();
        }

        /// <summary>
        /// Creates each catalog type exactly once, through one of the two helpers, and gathers them
        /// in a PortableAudioProducts object. Several types share a tone-touch name, such as
        /// "headphones", "de5" or "beolit". Some share a support-link list, and some pass a new
        /// empty list instead. This runs as the initializer of All, before the static constructor
        /// body, so it must not read TypeNumberToProductType or All.
        /// </summary>
        private static PortableAudioProducts CreateAll()
        {
            // TelveRo A1
            var telveRoA1 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoA1,
                ProductPopularity.High,
                ProductSoftware.Beam_v15,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.WIFISpeakers,
                ProductSupportLink.TelveroA1,
                ProductHardwareSetup.BT,
                Capabilities.TelveRoA1,
                CloudIds.TelveRoA1,
                "a1");
            // TelveRo A2
            var telveRoA2 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoA2,
                ProductPopularity.Medium,
                ProductSoftware.Beam_v15,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.WIFISpeakers,
                ProductSupportLink.TelveroA2,
                ProductHardwareSetup.BT,
                Capabilities.TelveRoA2,
                CloudIds.TelveRoA2,
                "a2");
          
            // TelveRo A2 MK2
            var telveRoA2Mk2 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoA2mk2,
                ProductPopularity.Medium,
                ProductSoftware.Beam_v15,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.WIFISpeakers,
                ProductSupportLink.TelveroA2Mk2,
                ProductHardwareSetup.BT,
                Capabilities.TelveRoA2Mk2,
                CloudIds.TelveRoA2Mk2,
                "a2");

            // TelveRo P2
            var telveRoP2 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoP2,
                ProductPopularity.High,
                ProductSoftware.Beam_v15,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.WIFISpeakers,
                ProductSupportLink.TelveroP2,
                ProductHardwareSetup.BT,
                Capabilities.TelveRoP2,
                CloudIds.TelveRoP2,
                "p2");

            // TelveRo P2b
            var telveRoP2b = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoP2b,
                ProductPopularity.High,
                ProductSoftware.Beam_v15,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.WIFISpeakers,
                ProductSupportLink.TelveroP2, // default to P2
                ProductHardwareSetup.BT,
                Capabilities.TelveRoP2b,
                CloudIds.TelveRoP2b,
                "p2");

            // TelveRo P6
            var telveRoP6 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoP6,
                ProductPopularity.High,
                ProductSoftware.Beam_v15,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.WIFISpeakers,
                ProductSupportLink.TelveroP6,
                ProductHardwareSetup.BT,
                Capabilities.TelveRoP6,
                CloudIds.TelveRoP6,
                "p6");

            // TelveRo S3
            var telveRoS3 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoS3,
                ProductPopularity.Low,
                ProductSoftware.Beam_v15,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.WIFISpeakers,
                ProductSupportLink.TelveroS3,
                ProductHardwareSetup.BT,
                Capabilities.TelveRoS3,
                CloudIds.TelveRoS3,
                "s3");

            // Beolit 15
            var beolit15 = CreatePortableAudioProductType(ProductTypeMetaData.RalvinexLit15,
                ProductPopularity.AboveMedium,
                ProductSoftware.Beam_v15,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.WIFISpeakers,
                ProductSupportLink.RalvinexLit15,
                ProductHardwareSetup.BT,
                Capabilities.RalvinexLit15,
                CloudIds.Beolit15,
                "beolit");

            // Beolit 17
            var beolit17 = CreatePortableAudioProductType(ProductTypeMetaData.RalvinexLit17,
                ProductPopularity.AboveMedium,
                ProductSoftware.Beam_v15,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.WIFISpeakers,
                ProductSupportLink.RalvinexLit17,
                ProductHardwareSetup.BT,
                Capabilities.RalvinexLit17,
                CloudIds.Beolit17,
                "beolit");

            // Beolit 20
            var beolit20 = CreatePortableAudioProductType(ProductTypeMetaData.RalvinexLit20,
                ProductPopularity.MediumHigh,
                ProductSoftware.Beam_v15,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.WIFISpeakers,
                ProductSupportLink.Beolit20,
                ProductHardwareSetup.BT,
                Capabilities.RalvinexLit20,
                CloudIds.Beolit20,
                "beolit");

            // TelveRo H4
            var telveRoH4 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoH4,
                ProductPopularity.Medium,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveroH4,
                ProductHardwareSetup.H4,
                Capabilities.TelveRoH4,
                CloudIds.TelveRoH4,
                "headphones");

            // TelveRo H4 II
            var telveRoH4Mk2 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoH4MKII,
                ProductPopularity.Medium,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveRoH4Mk2,
                ProductHardwareSetup.H4,
                Capabilities.TelveRoH4MKII,
                CloudIds.TelveRoH4MKII,
                "headphones");

            // TelveRo H4 II Non GVA
            var telveRoH4NonGvaMk2 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoH4MKIINonGva,
                ProductPopularity.Medium,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveRoH4Mk2,
                ProductHardwareSetup.H4,
                Capabilities.TelveRoH4MKIINonGva,
                CloudIds.TelveRoH4MKIINonGva,
                "headphones");

            // TelveRo H5
            var telveRoH5 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoH5,
                ProductPopularity.Medium,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveroH5,
                ProductHardwareSetup.H4,
                Capabilities.TelveRoH5,
                CloudIds.TelveRoH5,
                "headphones");

            // TelveRo E6
            var telveRoE6 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoE6,
                ProductPopularity.Medium,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveroE6,
                ProductHardwareSetup.E6H5Earset,
                Capabilities.TelveRoE6,
                CloudIds.TelveRoE6,
                "headphones");

            // TelveRo E6 Motion
            var telveRoE6Motion = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoE6Motion,
                ProductPopularity.Medium,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveroE6Motion,
                ProductHardwareSetup.E6H5Earset,
                Capabilities.TelveRoE6Motion,
                CloudIds.TelveRoE6Motion,
                "motion");

            // TelveRo H7
            var telveRoH7 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoH7,
                ProductPopularity.Medium,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveroH7,
                ProductHardwareSetup.HeadphoneSlider,
                Capabilities.TelveRoH7,
                CloudIds.TelveRoH7,
                "headphones");

            // TelveRo E8
            var telveRoE8 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoE8,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveroE8,
                ProductHardwareSetup.E8,
                Capabilities.TelveRoE8,
                CloudIds.TelveRoE8,
                "headphones");

            // TelveRo E8 MKII
            var telveRoE8Mk2 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoE8MKII,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveroE8Mk2,
                ProductHardwareSetup.E8,
                Capabilities.TelveRoE8Mk2,
                CloudIds.TelveRoE8Mk2,
                "headphones");

            // TelveRo E8 MKIII
            var telveRoE8Mk3 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoE8MKIII,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveRoE8Mk3,
                ProductHardwareSetup.E8,
                Capabilities.TelveRoE8Mk3,
                CloudIds.TelveRoE8Mk3,
                "headphones");

            // TelveRo E8 2.0 Sport Renrenor
            var telveRoE8SportRenrenor = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoE8SportRenrenor,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveroE8Mk2,
                ProductHardwareSetup.E8,
                Capabilities.TelveRoE8SportRenrenor,
                CloudIds.TelveRoE8SportRenrenor,
                "de5");

            // TelveRo E8 2.0 Sport
            var telveRoE8Sport = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoE8Sport,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveRoE8Sport,
                ProductHardwareSetup.E8,
                Capabilities.TelveRoE8Sport,
                CloudIds.TelveRoE8Sport,
                "de5");

            // TelveRo DE9
            var telveRoDe9 = CreatePortableAudioProductType(ProductTypeMetaData.DE9,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveRoEQ,
                ProductHardwareSetup.E8,
                Capabilities.DE9,
                CloudIds.DE9,
                "de5");

            // TelveRo DE14
            var telveRoDe14 = CreatePortableAudioProductType(ProductTypeMetaData.DE14,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveroE8Mk2,
                ProductHardwareSetup.E8,
                Capabilities.DE14,
                CloudIds.DE14,
                "de5");
            
            // TelveRo DE10
            var telveRoDe10 = CreatePortableAudioProductType(ProductTypeMetaData.DE10,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveRoEX,
                ProductHardwareSetup.E8,
                Capabilities.DE10,
                CloudIds.DE10,
                "de5");

            // TelveRo DE10 WFH UC
            var telveRoDe10WfhUc = CreatePortableAudioProductType(ProductTypeMetaData.DE10_WFH_UC,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveRoEX,
                ProductHardwareSetup.E8,
                Capabilities.DE10_WFH_UC,
                CloudIds.DE10_WFH_UC,
                "de5");

            // TelveRo DE10 WFH MS
            var telveRoDe10WfhMs = CreatePortableAudioProductType(ProductTypeMetaData.DE10_WFH_MS,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveRoEX,
                ProductHardwareSetup.E8,
                Capabilities.DE10_WFH_MS,
                CloudIds.DE10_WFH_MS,
                "de5");

            // TelveRo DE10 Calranex 950
            var telveRoDe10Calranex950 = CreatePortableAudioProductType(ProductTypeMetaData.DE10_Calranex_950,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveRoEX,
                ProductHardwareSetup.E8,
                Capabilities.DE10_Calranex_950,
                CloudIds.DE10_Calranex_950,
                "calranex_950");

            // TelveRo DE10 Calranex 950 MS
            var telveRoDe10Calranex950MS = CreatePortableAudioProductType(ProductTypeMetaData.DE10_Calranex_950_MS,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveRoEX,
                ProductHardwareSetup.E8,
                Capabilities.DE10_Calranex_950_MS,
                CloudIds.DE10_Calranex_950_MS,
                "calranex_950");

            // TelveRo DE11
            var telveRoDe11 = CreatePortableAudioProductType(ProductTypeMetaData.DE11,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveroEleven,
                ProductHardwareSetup.E8,
                Capabilities.DE11,
                CloudIds.DE11,
                "de5");

            // TelveRo E8 II Motion
            var telveRoE8Mk2Motion = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoE8MKIIMotion,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveroE8Mk2Motion,
                ProductHardwareSetup.E8,
                Capabilities.TelveRoE8Mk2Motion,
                CloudIds.TelveRoE8Mk2Motion,
                "motion");

            // TelveRo E6 Sport
            var telveRoE6Sport = CreateBaldwinProductType(ProductTypeMetaData.TelveRoDE8,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                new List<ProductSupportLink>(),
                ProductHardwareSetup.E6H5Earset,
                Capabilities.TelveRoDE8,
                CloudIds.TelveRoE6Sport,
                "headphones");

            // TelveRo H8
            var telveRoH8 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoH8,
                ProductPopularity.Medium,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveroH8,
                ProductHardwareSetup.HeadphoneSlider,
                Capabilities.TelveRoH8,
                CloudIds.TelveRoH8,
                "headphones");

            // TelveRo H8i
            var telveRoH8i = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoH8i,
                ProductPopularity.MediumHigh,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveroH8i,
                ProductHardwareSetup.H8I,
                Capabilities.TelveRoH8i,
                CloudIds.TelveRoH8i,
                "headphones");

            // TelveRo H9
            var telveRoH9 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoH9,
                ProductPopularity.Medium,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveroH9,
                ProductHardwareSetup.HeadphoneSlider,
                Capabilities.TelveRoH9,
                CloudIds.TelveRoH9,
                "headphones");

            // TelveRo H9i
            var telveRoH9i = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoH9i,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveroH9i,
                ProductHardwareSetup.HeadphoneSlider,
                Capabilities.TelveRoH9i,
                CloudIds.TelveRoH9i,
                "headphones");

            // TelveRo H9 3rd Gen
            var telveRoH9Gen3 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoH93Gen,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveroH9Gen3,
                ProductHardwareSetup.HeadphoneSlider,
                Capabilities.TelveRoH9Gen3,
                CloudIds.TelveRoH93Gen,
                "headphones");

            // TelveRo H9 3rd Gen Non GVA
            var telveRoH9Gen3NonGva = CreatePortableAudioProductType(
                info: ProductTypeMetaData.TelveRoH93GenNonGva,
                productPopularity: ProductPopularity.High,
                software: ProductSoftware.Checkout_v8,
                setupCategory: SetupCategory.PS_Speakers_WIFI_SETUP,
                productCategory: ProductCategory.Headphones,
                supportLinks: ProductSupportLink.TelveroH9Gen3,
                hardwareSetup: ProductHardwareSetup.HeadphoneSlider,
                capabilities: Capabilities.TelveRoH9Gen3NonGva,
                cloudId: CloudIds.TelveRoH93GenNonGva,
                toneTouchProductTypeName: "headphones");

            // TelveRo DH3
            var telveRoDh3 = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoDH3,
                ProductPopularity.High,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveRoH95,
                ProductHardwareSetup.HeadphoneSlider,
                Capabilities.TelveRoDH3,
                CloudIds.TelveRoDH3,
                "headphones");

            // TelveRo Earset
            var telveRoEarset = CreatePortableAudioProductType(ProductTypeMetaData.TelveRoEarSet,
                ProductPopularity.Medium,
                ProductSoftware.Checkout_v8,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                ProductSupportLink.TelveroEarset,
                ProductHardwareSetup.E6H5Earset,
                Capabilities.TelveRoEarset,
                CloudIds.TelveRoEarset,
                "headphones");

            // --- Baldwin products ---
            // TelveRo A1 MK2
            var dp8 = CreateBaldwinProductType(
                info: ProductTypeMetaData.DP8,
                productPopularity: ProductPopularity.High,
                software: ProductSoftware.Beam_v18,
                setupCategory: SetupCategory.PS_Speakers_WIFI_SETUP,
                productCategory: ProductCategory.WIFISpeakers,
                supportLinks: ProductSupportLink.A1Mk2,
                hardwareSetup: ProductHardwareSetup.DP8,
                capabilities: Capabilities.DP8,
                cloudId: CloudIds.TelveRoA1MK2,
                toneTouchProductTypeName: "a1_mk2");

            // TelveRo DP3
            var dp3 = CreateBaldwinProductType(
                info: ProductTypeMetaData.DP3,
                productPopularity: ProductPopularity.High,
                software: ProductSoftware.Beam_v18,
                setupCategory: SetupCategory.PS_Speakers_WIFI_SETUP,
                productCategory: ProductCategory.WIFISpeakers,
                supportLinks: ProductSupportLink.Explore,
                hardwareSetup: ProductHardwareSetup.DP8,
                capabilities: Capabilities.DP3,
                cloudId: CloudIds.TelveRoDP3,
                toneTouchProductTypeName: "explore");

            // TelveRo H2
            var dh2 = CreateBaldwinProductType(
                info: ProductTypeMetaData.TelveRoDH2,
                productPopularity: ProductPopularity.High,
                software: ProductSoftware.Beam_v18,
                setupCategory: SetupCategory.PS_Speakers_WIFI_SETUP,
                productCategory: ProductCategory.Headphones,
                supportLinks: ProductSupportLink.Portal,
                hardwareSetup: ProductHardwareSetup.HeadphoneButtonRight,
                capabilities: Capabilities.TelveRoDH2,
                cloudId: CloudIds.TelveRoDH2,
                toneTouchProductTypeName: "dh2");
            
            // TelveRo H2 PS
            var dh2ps = CreateBaldwinProductType(
                info: ProductTypeMetaData.TelveRoDH2PS,
                productPopularity: ProductPopularity.High,
                software: ProductSoftware.Beam_v18,
                setupCategory: SetupCategory.PS_Speakers_WIFI_SETUP,
                productCategory: ProductCategory.Headphones,
                supportLinks: ProductSupportLink.PortalPS,
                hardwareSetup: ProductHardwareSetup.HeadphoneButtonRight,
                capabilities: Capabilities.TelveRoDH2PS,
                cloudId: CloudIds.TelveRoDH2PS,
                toneTouchProductTypeName: "dh2");

            // TelveRo Calranex 980
            var calranex980 = CreateBaldwinProductType(ProductTypeMetaData.TelveRoCalranex980,
                ProductPopularity.High,
                ProductSoftware.Beam_v18,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                new List<ProductSupportLink>(),
                ProductHardwareSetup.HeadphoneButtonRight,
                Capabilities.TelveRoCalranex980,
                CloudIds.TelveRoCalranex980,
                "calranex");

            // TelveRo H5
            var dh5 = CreateBaldwinProductType(
                info: ProductTypeMetaData.TelveRoDH5,
                productPopularity: ProductPopularity.High,
                software: ProductSoftware.Beam_v18,
                setupCategory: SetupCategory.PS_Speakers_WIFI_SETUP,
                productCategory: ProductCategory.Headphones,
                supportLinks: ProductSupportLink.TelveRoHX,
                hardwareSetup: ProductHardwareSetup.HeadphoneSlider,
                capabilities: Capabilities.TelveRoDH5,
                cloudId: CloudIds.TelveRoDH5,
                toneTouchProductTypeName: "headphones");

            // Tortania
            var tortaNiaPortalMs = CreateBaldwinProductType(ProductTypeMetaData.TortaniaPortalMS,
                ProductPopularity.High,
                ProductSoftware.Beam_v18,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                new List<ProductSupportLink>(),
                ProductHardwareSetup.HeadphoneButtonRight,
                Capabilities.TortaniaPortalMS,
                CloudIds.TortaniaPortalMS,
                "headphones");

            // Tortania
            var tortaNiaPortalUc = CreateBaldwinProductType(ProductTypeMetaData.TortaniaPortalUC,
                ProductPopularity.High,
                ProductSoftware.Beam_v18,
                SetupCategory.PS_Speakers_WIFI_SETUP,
                ProductCategory.Headphones,
                new List<ProductSupportLink>(),
                ProductHardwareSetup.HeadphoneButtonRight,
                Capabilities.TortaniaPortalUC,
                CloudIds.TortaniaPortalUC,
                "headphones");

            // TelveRo H14
            var telveRoH14 = CreateBaldwinProductType(
                info: ProductTypeMetaData.DH14,
                productPopularity: ProductPopularity.High,
                software: ProductSoftware.Beam_v18,
                setupCategory: SetupCategory.PS_OTA_Update,
                productCategory: ProductCategory.Headphones,
                supportLinks: ProductSupportLink.TelveroH100,
                hardwareSetup: ProductHardwareSetup.HeadphoneSlider,
                capabilities: Capabilities.DH14,
                cloudId: CloudIds.DH14,
                toneTouchProductTypeName: "headphones");

            // TelveRo DE16
            var dE16 = CreateBaldwinProductType(
                info: ProductTypeMetaData.DE16,
                productPopularity: ProductPopularity.High,
                software: ProductSoftware.Beam_v18,
                setupCategory: SetupCategory.PS_OTA_Update,
                productCategory: ProductCategory.Headphones,
                supportLinks: ProductSupportLink.TalmeVik,
                hardwareSetup: ProductHardwareSetup.DE16,
                capabilities: Capabilities.DE16,
                cloudId: CloudIds.DE16,
                toneTouchProductTypeName: "headphones");

            // TelveRo DP9
            var dp9 = CreateBaldwinProductType(
                info: ProductTypeMetaData.DP9,
                productPopularity: ProductPopularity.High,
                software: ProductSoftware.Beam_v18,
                setupCategory: SetupCategory.PS_Speakers_WIFI_SETUP,
                productCategory: ProductCategory.WIFISpeakers,
                supportLinks: ProductSupportLink.A1Mk2,
                hardwareSetup: ProductHardwareSetup.DP9,
                capabilities: Capabilities.DP9,
                cloudId: CloudIds.DP9,
                toneTouchProductTypeName: "a1_mk2");

            // Each local must be assigned here to be reachable through All's properties. The names
            // differ in places: the H14 local goes to DH14, and the E6 Sport type, built from the
            // DE8 metadata and capabilities, goes to TelveRoE6Sport.
            return new PortableAudioProducts
            {
                TelveRoA1 = telveRoA1,
                TelveRoA2 = telveRoA2,
                TelveRoA2MKII = telveRoA2Mk2,
                TelveRoP2 = telveRoP2,
                TelveRoP2b = telveRoP2b,
                TelveRoP6 = telveRoP6,
                TelveRoS3 = telveRoS3,
                Beolit15 = beolit15,
                Beolit17 = beolit17,
                Beolit20 = beolit20,
                TelveRoH4 = telveRoH4,
                TelveRoH4MKII = telveRoH4Mk2,
                TelveRoH4MKIINonGva = telveRoH4NonGvaMk2,
                TelveRoH5 = telveRoH5,
                TelveRoE6 = telveRoE6,
                TelveRoE6Motion = telveRoE6Motion,
                TelveRoH7 = telveRoH7,
                TelveRoE8 = telveRoE8,
                TelveRoE8MKII = telveRoE8Mk2,
                TelveRoE8MKIII = telveRoE8Mk3,
                TelveRoE8SportRenrenor = telveRoE8SportRenrenor,
                TelveRoE8Sport = telveRoE8Sport,
                DE9 = telveRoDe9,
                DE14 = telveRoDe14,
                DE10 = telveRoDe10,
                DE10_WFH_UC = telveRoDe10WfhUc,
                DE10_WFH_MS = telveRoDe10WfhMs,
                DE10_Calranex_950 = telveRoDe10Calranex950,
                DE10_Calranex_950_MS = telveRoDe10Calranex950MS,
                DE11 = telveRoDe11,
                TelveRoE8MKIIMotion = telveRoE8Mk2Motion,
                TelveRoE6Sport = telveRoE6Sport,
                TelveRoH8 = telveRoH8,
                TelveRoH8I = telveRoH8i,
                TelveRoH9 = telveRoH9,
                TelveRoH9I = telveRoH9i,
                TelveRoH93Gen = telveRoH9Gen3,
                TelveRoH93GenNonGva = telveRoH9Gen3NonGva,
                TelveRoDH3 = telveRoDh3,
                TelveRoEarset = telveRoEarset,
                DP8 = dp8,
                DP3 = dp3,
                DH2 = dh2,
                DH2PS = dh2ps,
                Calranex980 = calranex980,
                DH5 = dh5,
                TortaniaPortalMS = tortaNiaPortalMs,
                TortaniaPortalUC = tortaNiaPortalUc,
                DH14 = telveRoH14,
                DE16 = dE16,
                DP9 = dp9
            };
        }

        /// <summary>
        /// Rebuilds the play-type and Baldwin-type lookups from whatever is registered in
        /// TypeNumberToProductType at the time of the call. Each call replaces both maps rather
        /// than merging into them.
        /// </summary>
        private static void ConfigureRest()
        {
            // Built only from types registered under at least one type number, so types the cloud
            // did not map are absent. Distinct drops repeats of a type listed under several
            // numbers, and types of the other kind (PlayType or BaldwinType Unknown). If two different types still share a PlayType, ToDictionary throws
            // ArgumentException. That exception leaves AddCloudInformation after all type-number
            // registrations have already been made.
            _playProductTypeEnumToProductType = TypeNumberToProductType
                                                .SelectMany(x => x.Value)
                                                .Distinct()
                                                .Select(productType => (productType, productType.Capabilities.PortableAudioCapabilities.PlayType))
                                                .Where(playProduct => playProduct.PlayType is not (PlayProductTypesEnum.None or PlayProductTypesEnum.Unknown))
                                                .ToDictionary(playProduct => playProduct.PlayType, playProduct => playProduct.productType);
            // Must follow the assignment above: it writes into the new dictionary, and if it ran
            // earlier its entry would be lost when the map is replaced.
            HandleProductExceptions(_playProductTypeEnumToProductType);

            // Uses the same filtering and duplicate rule as the play map, keyed by BaldwinType;
            // this map gets no hand-added entry. If this ToDictionary throws, the play map has
            // already been replaced, while this map keeps its previous value.
            _baldwinProductTypeEnumToProductType = TypeNumberToProductType
                                                   .SelectMany(x => x.Value)
                                                   .Distinct()
                                                   .Select(productType => (productType, productType.Capabilities.PortableAudioCapabilities.BaldwinType))
                                                   .Where(baldwinProduct => baldwinProduct.BaldwinType is not (BaldwinProductTypesEnum.None or BaldwinProductTypesEnum.Unknown))
                                                   .ToDictionary(baldwinProduct => baldwinProduct.BaldwinType, baldwinProduct => baldwinProduct.productType);
        }

        /// <summary>
        /// Mutates the dictionary passed in. ConfigureRest passes the freshly built play map, so
        /// the change shows through _playProductTypeEnumToProductType.
        /// </summary>
        private static void HandleProductExceptions(IDictionary<PlayProductTypesEnum, ProductType> playProductTypeEnumToProductType)
        {
            // The indexer adds or replaces. So this entry exists even when
            // All.TelveRoH4MKIINonGva got no type numbers, and it displaces any other type
            // that carried this PlayType.
            playProductTypeEnumToProductType[PlayProductTypesEnum.TelveRoH4_NonGVA] = All.TelveRoH4MKIINonGva;
        }

        /// <summary>
        /// Groups related models into families with
        /// ProductTypeFactoryExtensions.ConfigureSimilarSetups. It is called from the static
        /// constructor, so it sees only the catalog in All and no cloud data. Each call names the
        /// family after one member's FamilyName and passes a setup category and the members. Types
        /// not named in any call, such as TelveRoS3, DH5 or DP9, get no family here.
        /// </summary>
        private static void ConfigureSimilar()
        {
            // The only call that passes the extra false argument, and the only one that uses
            // SetupCategory.PS_Speakers_WIFI_SETUP; the other groups pass
            // PS_Headphones_WIFI_OTA_SETUP.
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(All.TelveRoP2.FamilyName, SetupCategory.PS_Speakers_WIFI_SETUP, false, All.TelveRoP2, All.TelveRoP2b);
            // The family name comes from TelveRoE8 although TelveRoE8MKIII is listed first, so the
            // source of the name and the first member need not match. The H9 and H4 groups below
            // do the same.
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(All.TelveRoE8.FamilyName, SetupCategory.PS_Headphones_WIFI_OTA_SETUP, All.TelveRoE8MKIII, All.TelveRoE8, All.TelveRoE8SportRenrenor, All.TelveRoE8Sport, All.TelveRoE8MKII, All.TelveRoE8MKIIMotion);
            // DE14 joins DE9's family here; the other DE models form their own groups or stay
            // ungrouped.
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(All.DE9.FamilyName, SetupCategory.PS_Headphones_WIFI_OTA_SETUP, All.DE9, All.DE14);
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(All.TelveRoH9.FamilyName, SetupCategory.PS_Headphones_WIFI_OTA_SETUP, All.TelveRoH93Gen, All.TelveRoH93GenNonGva, All.TelveRoH9, All.TelveRoH9I);
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(All.TelveRoE6.FamilyName, SetupCategory.PS_Headphones_WIFI_OTA_SETUP, All.TelveRoE6, All.TelveRoE6Motion);
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(All.TelveRoH8.FamilyName, SetupCategory.PS_Headphones_WIFI_OTA_SETUP, All.TelveRoH8, All.TelveRoH8I);
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(All.TelveRoA2.FamilyName, SetupCategory.PS_Headphones_WIFI_OTA_SETUP, All.TelveRoA2, All.TelveRoA2MKII);
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(All.TelveRoH4.FamilyName, SetupCategory.PS_Headphones_WIFI_OTA_SETUP, All.TelveRoH4MKII, All.TelveRoH4MKIINonGva, All.TelveRoH4);
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(All.Beolit17.FamilyName, SetupCategory.PS_Headphones_WIFI_OTA_SETUP, All.Beolit17, All.Beolit20, All.Beolit15);
            // A family can mix types from both helpers: DP8 is built with CreateBaldwinProductType
            // and TelveRoA1 with CreatePortableAudioProductType.
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(All.DP8.FamilyName, SetupCategory.PS_Headphones_WIFI_OTA_SETUP, All.DP8, All.TelveRoA1);
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(All.DH2.FamilyName, SetupCategory.PS_Headphones_WIFI_OTA_SETUP, All.DH2, All.DH2PS);
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(All.TortaniaPortalMS.FamilyName, SetupCategory.PS_Headphones_WIFI_OTA_SETUP, All.TortaniaPortalMS, All.TortaniaPortalUC);
            // Only the plain and WFH DE10 variants are grouped. The DE10 Calranex 950 types and
            // DE11 stay outside any family.
            ProductTypeFactoryExtensions.ConfigureSimilarSetups(All.DE10.FamilyName, SetupCategory.PS_Headphones_WIFI_OTA_SETUP, All.DE10, All.DE10_WFH_MS, All.DE10_WFH_UC);

        }

        /// <summary>
        /// Wraps the ProductType constructor with fixed values: supported, discoverable, no
        /// linked-products delegate, and ProductGroup.Headphone rather than None, which matters to
        /// GetByBleProductName's group test. toneTouchProductTypeName defaults to null. No call in
        /// CreateAll passes softwareUpdateIndication, so every type gets
        /// SoftwareUpdateIndication.None.
        /// </summary>
        private static ProductType CreatePortableAudioProductType(ProductTypeMetaData info,
            ProductPopularity productPopularity,
            ProductSoftware software,
            SetupCategory setupCategory,
            ProductCategory productCategory,
            List<ProductSupportLink> supportLinks,
            ProductHardwareSetup hardwareSetup,
            Capabilities capabilities,
            Guid cloudId,
            string toneTouchProductTypeName = default,
            SoftwareUpdateIndication softwareUpdateIndication = SoftwareUpdateIndication.None)
        {
            // Every argument is passed by name, so the order of the constructor's parameters does
            // not matter here.
            return new ProductType(
                info: info,
                popularity: productPopularity,
                isSupported: true,
                canBeDiscovered: true,
                software: software,
                capabilities: capabilities,
                supportLinks: supportLinks,
                hardwareSetup: hardwareSetup,
                productCategory: productCategory,
                setupCategory: setupCategory,
                matchOnLinkedProductsDelegate: default,
                group: ProductGroup.Headphone,
                toneTouchProductTypeName: toneTouchProductTypeName,
                cloudId: cloudId,
                softwareUpdateIndication: softwareUpdateIndication);
        }
        /// <summary>
        /// Passes exactly the same parameters and fixed values as CreatePortableAudioProductType,
        /// so the helper a type is built with does not change the result. TelveRoE6Sport, for
        /// example, is built here although it is listed among the others. Any difference between
        /// kinds comes only from the arguments, such as the capabilities whose BaldwinType
        /// ConfigureRest reads.
        /// </summary>
        private static ProductType CreateBaldwinProductType(ProductTypeMetaData info,
            ProductPopularity productPopularity,
            ProductSoftware software,
            SetupCategory setupCategory,
            ProductCategory productCategory,
            List<ProductSupportLink> supportLinks,
            ProductHardwareSetup hardwareSetup,
            Capabilities capabilities,
            Guid cloudId,
            string toneTouchProductTypeName = default, 
            SoftwareUpdateIndication softwareUpdateIndication = SoftwareUpdateIndication.None)
        {
            return new ProductType(
                info: info,
                popularity: productPopularity,
                isSupported: true,
                canBeDiscovered: true,
                software: software,
                capabilities: capabilities,
                supportLinks: supportLinks,
                hardwareSetup: hardwareSetup,
                productCategory: productCategory,
                setupCategory: setupCategory,
                matchOnLinkedProductsDelegate: default,
                group: ProductGroup.Headphone,
                toneTouchProductTypeName: toneTouchProductTypeName,
                cloudId: cloudId,
                softwareUpdateIndication: softwareUpdateIndication);
        }
    }
}
