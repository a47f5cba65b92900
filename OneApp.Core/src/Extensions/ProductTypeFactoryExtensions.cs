/*
 * Helpers for building product-type tables. AddTypeNumbers indexes types by their type numbers.
 * The ConfigureSimilarSetups overloads give a group of types a shared ProductSetup with one
 * display name and group setup category.
 */
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using System;
using System.Collections.Generic;
using OneApp.Strings;

namespace OneApp.Core.Extensions;

public static class ProductTypeFactoryExtensions
{
    public static void AddTypeNumbers(
        this Dictionary<int, ICollection<ProductType>> typeNumberToProductType,
        List<int>? typeNumbers,
        ProductType type
    )
    {
        if (typeNumbers == null)
        {
            return;
        }

        // Several types may share one number, so each key holds a list. A null list adds nothing,
        // and a number repeated in the list adds the same type twice.
        foreach (var typeNumber in typeNumbers)
        {
            if (!typeNumberToProductType.ContainsKey(typeNumber))
            {
                typeNumberToProductType[typeNumber] = new List<ProductType>();
            }

            typeNumberToProductType[typeNumber].Add(type);
        }
    }

    /// <summary>
    /// Same as the overload below with showFamily set to true.
    /// </summary>
    public static void ConfigureSimilarSetups(string displayName,
        SetupCategory? groupSetupCategory,
        params ProductType[]? types)
    {
        ConfigureSimilarSetups(displayName, groupSetupCategory, true, types);
    }

    public static void ConfigureSimilarSetups(string displayName,
        SetupCategory? groupSetupCategory,
        bool showFamily,
        params ProductType[]? types)
    {
        var stringWithResource = string.Empty;
        try
        {
            // If formatting the resource throws, the exception is swallowed and the display string
            // stays empty.
            stringWithResource = showFamily ? string.Format(FeatureResources.ProductGroupFamily, displayName) : displayName;
        }
        catch (Exception)
        {
            //ignored, left for migration purpose only
        }

        if (types == null || types.Length == 0)
        {
            return;
        }

        foreach (var type in types)
        {
            // Each type gets its own setup that keeps its single-type category, while every setup
            // shares the full types array as its group.
            var setup = new ProductSetup(stringWithResource,
                type.Setup.SingleTypeSetupCategory,
                groupSetupCategory,
                types);

            type.OverrideSetup(setup);
        }
    }
}
