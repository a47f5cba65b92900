/*
 * Groups one or more product types under one display name and setup category, with one type marked
 * active. ProductType, ProductCategory, Group and Capabilities read from that active type, and
 * SetActiveType chooses it. The matching methods decide whether a discovered device belongs here:
 * first by advertised product type, then by type number, then by BLE name. Type-number matches for
 * some types are narrowed further by BLE name or type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Models.Product.Capability;
namespace OneApp.Core.Models.Product;
public class ProductSetup : IEquatable<ProductSetup>
{
    
    /// <summary>
    /// When true, MatchesOnTypeNumber also requires CompareTypeName to pass. Only the single-type
    /// constructor can set it.
    /// </summary>
    private readonly bool _mustMatchOnProductType;
    private readonly List<ProductType> _productTypes;
    private readonly SetupCategory? _groupSetupCategory;

    /// <summary>
    /// Index of the active type in _productTypes. It starts at 0, the first type given.
    /// </summary>
    private int _currentTypeIndex;

    public ProductSetup(ProductType productType,
        SetupCategory setupCategory,
        bool mustMatchOnProductType = false)
    {
        DisplayName = productType.DisplayName;
        SingleTypeSetupCategory = setupCategory;
        _mustMatchOnProductType = mustMatchOnProductType;
        _productTypes = [productType];
    }

    public ProductSetup(string displayName, SetupCategory singleTypeSetupCategory, SetupCategory? groupCategory,
        params ProductType[] productTypes)
    {
        DisplayName = displayName;
        SingleTypeSetupCategory = singleTypeSetupCategory;
        _groupSetupCategory = groupCategory;

        // Rejecting empty input keeps _productTypes non-empty, so index 0 is always valid.
        if (productTypes == null || productTypes.Length == 0)
        {
            throw new Exception("No product types added");
        }
        
        var group = productTypes[0].Group;
        // Every later type is compared against the first one, so a single mismatch anywhere
        // throws.
        if (productTypes.Skip(1).Any(p => p.Group != group))
        {
            throw new Exception($"Not all product types match the first group: {group}");
        }
        
        var cat = productTypes[0].ProductCategory;
        if (productTypes.Skip(1).Any(p => p.ProductCategory != cat))
        {
            throw new Exception($"Not all product types match the first product category: {cat}");
        }

        _productTypes = [.. productTypes];
    }

    public SetupCategory SingleTypeSetupCategory { get; }
    /// <summary>
    /// With no group category this falls back to the single-type category. The first constructor
    /// never sets one, so it always falls back.
    /// </summary>
    public SetupCategory MultipleTypesSetupCategory => _groupSetupCategory ?? SingleTypeSetupCategory;
    public string DisplayName { get; set; }

    public bool IsPublic { get; set; }
    
    public ProductType ProductType => _productTypes[_currentTypeIndex];
    public ProductCategory ProductCategory => _productTypes[_currentTypeIndex].ProductCategory;
    public ProductGroup Group => _productTypes[_currentTypeIndex].Group;
    /// <summary>
    /// Takes the highest popularity across all types, not just the active one.
    /// </summary>
    public ProductPopularity Popularity => _productTypes.Max(p => p.Popularity);
    public Capabilities Capabilities => _productTypes[_currentTypeIndex].Capabilities;

    public bool Equals(ProductSetup other)
    {
        // Equal counts plus containment means order and DisplayName are ignored.
        return other != null && other._productTypes.Count == _productTypes.Count
                             && other._productTypes.All(x => _productTypes.Contains(x));
    }
    
    public bool IsPortableProductSetup => ProductCategory is ProductCategory.PortableBluetooth or ProductCategory.Headphones;

    public override string ToString()
    {
        return DisplayName;
    }

    public void SetActiveType(ProductType type)
    {
        var match = _productTypes.FirstOrDefault(p => p.TypeName == type.TypeName);
        // An unknown type name resets the setup to the first type instead of keeping the previous
        // choice.
        _currentTypeIndex = match != null ? _productTypes.IndexOf(match) : 0;
    }

    public bool MatchesOnBleNameOrNumber(ProductType optionalAdvertisedProductType, string typeNumber, string bleName)
    {
        if (_productTypes == null) return false;

        if (optionalAdvertisedProductType != null)
        {
            // An advertised type decides the result alone, and typeNumber and bleName are then
            // ignored.
            return MatchesOnProductType(optionalAdvertisedProductType);
        }

        if (!string.IsNullOrEmpty(typeNumber))
        {
            return _productTypes.Any(pt =>
            {
                // The BLE-name overrides below only apply to types that already carry this type
                // number.
                if (!pt.TypeNumbers.Contains(typeNumber)) return false;

                // Override for Shape 1 as the type number is the same on Shape 2 pro so the BLE name is added to differenciate them
                if (pt.TypeName.Equals("JALNORO_SHAPE"))
                {
                    return bleName?.StartsWith("JalnoRo Shape", StringComparison.Ordinal) ?? false;
                }

                // Override for Core 1 as the type number is the same on Core 2 go so the BLE name is added to differenciate them
                if (pt.TypeName.Equals("JALNORO_CORE"))
                {
                    return bleName?.StartsWith("JalnoRo Core", StringComparison.Ordinal) ?? false;
                }

                return true;
            });
        }

        // Last resort is the BLE name: an exact case-insensitive match on any type, or a prefix
        // match for group A types. For example, an advertised "Abc-1" matches a group A type whose
        // BleName is "abc".
        return !string.IsNullOrEmpty(bleName) 
               && (_productTypes.Any(p => bleName.Equals(p.BleName, StringComparison.InvariantCultureIgnoreCase))
                 || _productTypes.Any(p => p.Group == ProductGroup.A 
                                              && bleName.StartsWith(p.BleName, StringComparison.InvariantCultureIgnoreCase)));
    }

    public bool MatchesOnProductType(ProductType productType)
    {
        return _productTypes.Contains(productType);
    }

    public bool MatchesOnTypeNumber(string typeNumber, string? typeName = null)
    {
        // With no typeName, CompareTypeName fails unless the type is JALNORO_CORE, and even then
        // it also fails, so null typeName never matches here.
        if (_mustMatchOnProductType)
        {
            return _productTypes.Any(pt => pt.TypeNumbers.Contains(typeNumber)
                                        && CompareTypeName(pt, typeName));
        }

        return _productTypes.Any(pt => pt.TypeNumbers.Contains(typeNumber));
    }

    private bool CompareTypeName(ProductType pt, string? typeName)
    {
        // Override for Core 1 as the Core 1 & Core 1 GO are now using the same type number & Type Name 
        if (!pt.TypeName.Equals(typeName, StringComparison.OrdinalIgnoreCase))
        {
            // A JALNORO_CORE type still matches when the reported name is exactly "EZ3". This
            // comparison is case-sensitive, unlike the one above it.
            if (pt.TypeName.Equals("JALNORO_CORE"))
            {
                return typeName?.Equals("EZ3") == true;
            }
            return false;
        }

        return true;
    }
}
