using OneApp.Core.Extensions;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Zenith.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OneApp.Zenith.Factories;

/// <summary>
/// Factory class for creating and managing product types in the Zenith system.
/// </summary>
public class ZenithProductTypeFactory
{
    /// <summary>
    /// Property of product types.
    /// </summary>
    public static ZenithProducts All { get; private set; } = CreateAll();

    /// <summary>
    /// A product type may have one or more typenumbers, therefore enables
    /// lookup from typenumbers.
    /// </summary>
    public static Dictionary<int, ICollection<ProductType>> TypeNumberToProductType { get; } = new Dictionary<int, ICollection<ProductType>>();

    /// <summary>
    /// Adds cloud information to the product types.
    /// </summary>
    /// <param name="allCloudProductTypes">
    /// List of product type information that contains cloud-related data.
    /// </param>
    /// <remarks>
    /// This method matches product type information from the cloud with the local product type definitions
    /// and adds this information to the local product types if a match is found. It also ensures that
    /// type numbers are added to the product type dictionary and stored in the product type itself.
    /// </remarks>
    public static void AddCloudInformation(List<ProductTypeInfo> allCloudProductTypes)
    {
        // Iterates over a snapshot so the loop does not depend on enumerating All while product
        // types are updated.
        foreach (ProductType? type in All.ToList())
        {
            // Cloud ids are matched as Guids in "N" format, 32 hex digits with no hyphens; the
            // first cloud entry with that id wins and later duplicates are ignored.
            var cloudProductType = allCloudProductTypes
                .FirstOrDefault(x => x.Id?.Equals(type?.CloudId.ToString("N")) == true);
            // Product types with no cloud match, or a match without type numbers, keep their
            // current type numbers and get no lookup entries.
            if (cloudProductType?.TypeNumbers != null && type != null)
            {
                // The lookup dictionary and the product type are both updated here, so calling
                // this twice with the same data passes the same numbers twice.
                TypeNumberToProductType.AddTypeNumbers(cloudProductType.TypeNumbers, type);
                type.SetTypeNumbers(cloudProductType.TypeNumbers);
            }
        }
    }

    /// <summary>
    /// Builds the fixed set of product types once, when the static All property is first
    /// initialised.
    /// </summary>
    private static ZenithProducts CreateAll()
    {

        /* Concert */
        ProductType t38 = CreateZenithProductType(
        info: ProductTypeMetaData.T38,
        productScore: ProductPopularity.Concert,
        software: ProductSoftware.Bach,
        supportLinks: ProductSupportLink.Oslo,
        capabilities: Capabilities.T38,
        setupCategory: SetupCategory.RemoteSystem,
        cloudId: CloudIds.T38);

        return new()
        {
            T38 = t38
        };
    }

    /// <summary>
    /// Every Zenith type uses the embedded setup, stops on network failure, is a connected audio
    /// product and uses ZenithSetup; only the arguments vary.
    /// </summary>
    private static ProductType CreateZenithProductType(
        ProductTypeMetaData info,
        ProductPopularity productScore,
        ProductSoftware software,
        List<ProductSupportLink> supportLinks,
        Capabilities capabilities,
        SetupCategory setupCategory,
        Guid cloudId,
        ProductType.MatchOnLinkedProductsDelegate? matchOnLinkedProductsDelegate = null,
        bool mustMatchOnProductType = false,
        string? toneTouchProductTypeName = null,
        SoftwareUpdateIndication softwareUpdateIndication = SoftwareUpdateIndication.SoftwareUpdateAvailable)
    {
        // The category is derived from the software, so types that share software always share a
        // category.
        ProductCategory category = ProductCategoryFactory.GetProductCategoryBySoftware(software);

        return new ProductType(
            info: info,
            popularity: productScore,
            isSupported: true,
            canBeDiscovered: true,
            software: software,
            capabilities: capabilities,
            supportLinks: supportLinks,
            hardwareSetup: ProductHardwareSetup.ZenithSetup,
            setupCategory: setupCategory,
            matchOnLinkedProductsDelegate: matchOnLinkedProductsDelegate,
            productCategory: category,
            toneTouchProductTypeName: toneTouchProductTypeName,
            cloudId: cloudId,
            group: ProductGroup.ConnectedAudio,
            mustMatchOnProductType: mustMatchOnProductType,
            softwareUpdateIndication: softwareUpdateIndication);
    }
}
