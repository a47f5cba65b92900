/*
 * Maps product identifiers (numeric type numbers, BLE advertised names, discovered or found
 * products, and product info records) to ProductType instances from four product-family factories.
 * Every type-number lookup goes through a private dictionary keyed by type number. That dictionary
 * starts empty and is rebuilt only inside AddCloudInformation by merging the family factories'
 * maps, so until that call both type-number and BLE-name lookups return ProductType.Unknown.
 * AllProducts is built once from each family's All collection and supplies the special types used
 * in overrides. For a given type number, a candidate is chosen by type name or linked products,
 * then may be overridden by BLE-name prefix rules for two types and by an item-number check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Dratedex.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Logging;
using OneApp.Mozart.Factories;
using OneApp.SharedPlatforms.Factories;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio.Factories;
using OneApp.Zenith.Factories;
using ProductProvider = OneApp.Application.Providers.ProductProvider;

namespace OneApp.Application.Factories;

#nullable enable

/// <summary>
/// Resolves product types across the Dratedex, Mozart, Zenith and portable audio families. Lookups by
/// type number or BLE name return ProductType.Unknown rather than null for unmatched input;
/// GetByProductInfo returns null for a null argument.
/// </summary>
public static class ProductTypeFactory
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductTypeFactory));

    private static readonly object _cloudInformationLock = new object();

    /// <summary>
    /// Starts empty and is replaced with a newly built dictionary, under the lock, each time
    /// AddCloudInformation runs; it is never mutated in place.
    /// </summary>
    private static IDictionary<int, ICollection<ProductType>> _typeNumberToProductType = new Dictionary<int, ICollection<ProductType>>();

    /// <summary>
    /// Built once during static initialisation from the family factories' All collections;
    /// AddCloudInformation does not rebuild it.
    /// </summary>
    public static ProductProvider AllProducts { get; private set; } = CreateAllProductTypes();

    public static Dictionary<ProductType, string> LegacyAcessPointMap => DratedexProductTypeFactory.LegacyAcessPointMap;

    public static string PlayProductItemNumber => PortableAudioProductTypeFactory.PlayProductItemNumber;

    public static ProductType GetByTypeNumber(string typeNumber, string typeName, List<LinkedProductInfo> linkedProducts, string bleFriendlyName = "", string itemNumber = "", string comingFromType = "", string softwareVersion = "")
    {
        // Non-numeric input such as "abc", an empty string or null fails parsing and is logged as
        // Unknown; "1234" is forwarded to the int overload.
        if (int.TryParse(typeNumber, out var typeNumberInt))
        {
            return GetByTypeNumber(typeNumberInt, typeName, linkedProducts, bleFriendlyName, itemNumber, comingFromType, softwareVersion);
        }

        _logger.Info($"Unknown product created, unable to parse type number {typeNumber} with type name {typeName}");
        return ProductType.Unknown;
    }

    public static ProductType GetByBleProductName(string bleFriendlyName)
    {
        if (string.IsNullOrEmpty(bleFriendlyName))
        {
            return ProductType.Unknown;
        }

        // Keeps every known type whose BleName appears anywhere in the friendly name, ignoring
        // case, then takes the first that is either in ProductGroup.Any or whose BleName equals
        // the whole friendly name exactly and case-sensitively. A type with an empty BleName
        // passes the substring filter for any name.
        ProductType? product =
            _typeNumberToProductType
            .SelectMany(x => x.Value)
            .Where(x => bleFriendlyName.IndexOf(x.BleName, StringComparison.InvariantCultureIgnoreCase) > -1)
            .ToList()
            .FirstOrDefault(x => x.Group == ProductGroup.Any || x.BleName == bleFriendlyName);

        return product ?? ProductType.Unknown;
    }

    public static ProductType GetByDeviceType(string deviceType)
    {
        return DratedexProductTypeFactory.GetByDeviceType(deviceType);
    }

    public static ProductType GetProductTypeFromPlayProductType(Core.Models.Product.Configurations.PlayProductTypesEnum playProductType)
    {
        return PortableAudioProductTypeFactoryBase.GetProductTypeFromPlayProductType(playProductType);
    }

    public static ProductType GetProductTypeFromBaldwinProductType(Core.Models.Product.Configurations.BaldwinProductTypesEnum baldwinProductType)
    {
        return PortableAudioProductTypeFactoryBase.GetProductTypeFromBaldwinProductType(baldwinProductType);
    }

    #region CloudProductUpdates

    /// <summary>
    /// Gets all currently available product types. This can be outdated until AddCloudInformation has been called, but that happens asynchronously so check back later if a more up to date list is needed.
    /// </summary>
    /// <returns>An IEnumerable of product types</returns>
    public static IEnumerable<ProductType> GetAll()
    {
        // Returns a list copy, so callers enumerating it are unaffected by later changes to the
        // provider.
        return AllProducts.ToList();
    }

    public static IEnumerable<ProductSetup> GetAllProductSetups()
    {
        // Groups setups by DisplayName and keeps the first of each group in GetAll order, so
        // several product types sharing a display name produce one setup.
        return GetAll().Select(x => x.Setup).GroupBy(x => x.DisplayName).Select(g => g.FirstOrDefault()!);
    }

    /// <summary>
    /// Add cloud information to the products
    /// </summary>
    /// <param name="allProductTypes">The information that should be added to the products</param>
    public static void AddCloudInformation(List<ProductTypeInfo> allProductTypes)
    {
        // Serialises concurrent calls so that updating the family factories and rebuilding the
        // merged map happen as one unit.
        lock (_cloudInformationLock)
        {
            // Runs before the families receive the list, because it changes the shape entry's type
            // numbers in place and the families should see the copied values.
            SetShapeTypeNumbers(allProductTypes);

            // Each family gets its own list instance via ToList, but the ProductTypeInfo items
            // inside are the same objects.
            DratedexProductTypeFactory.AddCloudInformation(allProductTypes.ToList());
            PortableAudioProductTypeFactory.AddCloudInformation(allProductTypes.ToList());
            MozartProductTypeFactory.AddCloudInformation(allProductTypes.ToList());
            ZenithProductTypeFactory.AddCloudInformation(allProductTypes.ToList());
            // Union removes only pairs that are equal as pairs. If a type number occurs in two
            // families with different collections, ToDictionary throws ArgumentException on the
            // duplicate key.
            _typeNumberToProductType = DratedexProductTypeFactory.TypeNumberToProductType
                                                             .Union(MozartProductTypeFactory.TypeNumberToProductType)
                                                             .Union(ZenithProductTypeFactory.TypeNumberToProductType)
                                                             .Union(PortableAudioProductTypeFactory.TypeNumberToProductType)
                                                             .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }
    }

    public static ProductType GetByProductInfo(ProductInfo productInfo)
    {
        if (productInfo == null)
        {
            return null!;
        }

        // Missing fields are only logged and the lookup still runs; a null TypeNumber fails
        // parsing and yields Unknown.
        if (productInfo.TypeNumber == null) { _logger.Warn("TypeNumber is null"); }
        if (productInfo.ProductType == null) { _logger.Warn("ProductType is null"); }
        if (productInfo.LinkedProducts == null) { _logger.Warn("LinkedProducts is null"); }
        if (productInfo.FriendlyName == null) { _logger.Warn("FriendlyName is null"); }
        if (productInfo.ItemNumber == null) { _logger.Warn("ItemNumber is null"); }

        var productType = GetByTypeNumber(
            productInfo.TypeNumber,
            productInfo.ProductType,
            productInfo.LinkedProducts,
            productInfo.FriendlyName,
            productInfo.ItemNumber,
            "ProductInfo",
            productInfo.SoftwareVersion);

        if (productType == ProductType.Unknown)
        {
            _logger.Warn("Product type is unknown");
        }

        return productType;
    }

    public static ProductType GetProductTypeByDiscoveredProduct(IDiscoveredProduct? discoveredProduct)
    {
        if (discoveredProduct == null)
        {
            return ProductType.Unknown;
        }

        // The resolved type is cached on the discovered product. Unknown is not cached, so a later
        // call made after AddCloudInformation can still resolve it.
        if (discoveredProduct.ProductType == null)
        {
            // Calculate product type if this has not been done before
            var productType = GetByTypeNumber(discoveredProduct.TypeNumber, discoveredProduct.ProductTypeString, null, discoveredProduct.BLEName ?? string.Empty, discoveredProduct.ItemNumber ?? string.Empty, "DiscoveredProduct", discoveredProduct.SoftwareVersion ?? string.Empty);

            if (productType == ProductType.Unknown)
            {
                return productType;
            }

            discoveredProduct.ProductType = productType;
        }

        return discoveredProduct.ProductType;
    }

    public static ProductType GetProductTypeByFoundProduct(IFoundProduct foundProduct)
    {
        // The concrete DiscoveredProduct check comes first, so an object matching both checks
        // takes the discovered-product path.
        if (foundProduct is DiscoveredProduct discoveredProduct)
        {
            return GetProductTypeByDiscoveredProduct(discoveredProduct);
        }

        if (foundProduct is IBleProduct bleProduct)
        {
            return GetProductTypeByBleProduct(bleProduct);
        }

        // Other found products supply no type name or linked products, so the candidate choice
        // rests on the type number, the BLE-name prefix rules and the default first entry.
        return GetByTypeNumber(foundProduct.TypeNumber, null, null, foundProduct.BLEName ?? string.Empty, string.Empty, nameof(IFoundProduct));
    }

    public static ProductType GetProductTypeByBleProduct(IBleProduct bleProduct)
    {
        // Precedence is the advertised product type, then the advertised type number, then a
        // search by BLE name. A null bleProduct ends in GetByBleProductName(null), which returns
        // Unknown.
        var productType = bleProduct?.OptionalAdvertisedProductType;

        if (productType == null)
        {
            if (!string.IsNullOrEmpty(bleProduct?.BleAdvertisedTypeNumber))
            {
                return GetByTypeNumber(bleProduct.BleAdvertisedTypeNumber, null, null, bleProduct.BLEName ?? string.Empty, "", "BleProduct");
            }

            return GetByBleProductName(bleProduct?.BLEName);
        }

        return productType;
    }

    private static ProductProvider CreateAllProductTypes()
    {
        return new ProductProvider(
            DratedexProductTypeFactory.All,
            MozartProductTypeFactory.All,
            ZenithProductTypeFactory.All,
            PortableAudioProductTypeFactory.All);
    }

    private static void SetShapeTypeNumbers(List<ProductTypeInfo> allProductTypes)
    {
        // Cloud ids are compared as GUIDs in "N" format, which is 32 hex digits without hyphens.
        var jalnoRoCore = allProductTypes.FirstOrDefault(x => x.Id == CloudIds.JalnoRoCore.ToString("N"));
        var jalnoRoShape = allProductTypes.FirstOrDefault(x => x.Id == CloudIds.JalnoRoShape.ToString("N"));

        if (jalnoRoCore != null && jalnoRoShape != null)
        {
            // The shape entry takes the core entry's TypeNumbers, so both resolve under the same
            // type numbers; the BLE-name prefix checks in GetByTypeNumber then tell them apart.
            jalnoRoShape.TypeNumbers = jalnoRoCore.TypeNumbers;
        }
    }

    private static ProductType GetByTypeNumber(int typeNumber, string? typeName, List<LinkedProductInfo>? linkedProducts, string bleFriendlyName = "", string itemNumber = "", string comingFromType = "", string softwareVersion = "")
    {
        // An empty map before AddCloudInformation sends every number down this path; the logged
        // Count makes that case visible.
        if (!_typeNumberToProductType.TryGetValue(typeNumber, out var productTypes))
        {
            _logger.Info($"Unknown product created, with typeNumber: {typeNumber} and typeName {typeName}. Coming from: {comingFromType} _typeNumberToProductType.Count {_typeNumberToProductType.Count}");
            return ProductType.Unknown;
        }

        // Takes the first candidate whose TypeName equals typeName or that matches the linked
        // products, otherwise the first in the collection. First throws if the collection is
        // empty.
        var productType = productTypes.FirstOrDefault(p => (typeName != null && p.TypeName == typeName) || p.MatchesLinkedProducts(linkedProducts))
                          ?? productTypes.First();

        var jalnoRoShape = AllProducts.JalnoRoShape;
        // Overrides the choice only when this type shares the looked-up type number and the
        // friendly name starts with its display name, ignoring case.
        if (jalnoRoShape != null && productTypes.Contains(jalnoRoShape) && bleFriendlyName?.StartsWith(jalnoRoShape.DisplayName, StringComparison.OrdinalIgnoreCase) == true)
        {
            productType = jalnoRoShape;
        }

        var jalnoRoCore = AllProducts.JalnoRoCore;
        // Checked after the shape rule, so a friendly name starting with both display names
        // resolves to the core type.
        if (jalnoRoCore != null && productTypes.Contains(jalnoRoCore) && bleFriendlyName?.StartsWith(jalnoRoCore.DisplayName, StringComparison.OrdinalIgnoreCase) == true)
        {
            productType = jalnoRoCore;
        }

        ItemNumberCapabilities itemNumberCapabilities = productType.Capabilities.SetupCapabilities.ItemNumberCapabilities;
        // When the chosen type requires an item-number check and the given item number is among
        // its listed numbers, the result switches to a fixed product type taken from AllProducts.
        if (itemNumberCapabilities.RequireItemNumberCheck && !string.IsNullOrEmpty(itemNumber) && itemNumberCapabilities.ItemNumbers.Values?.Contains(itemNumber) == true)
        {
            productType = AllProducts.BeovisionContour;
        }

        // Falls back to Unknown if that fixed type is null in the provider.
        return productType ?? ProductType.Unknown;
    }

    #endregion CloudProductUpdates
}
