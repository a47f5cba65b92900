/*
 * Looks up fixed tone-touch bounds per product type, where each entry gives a minimum and maximum
 * for X and Y plus a Z value. GetToneTouchLimit only reads the static table below, which is built
 * once from the limit properties.
 */
using System.Collections.Generic;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Dratedex.Factories;
using OneApp.Core.Models.Product;

namespace OneApp.Dratedex.Providers;

public static class DratedexToneTouchMapper
{
    public static ToneTouchLimiting GetToneTouchLimit(ProductType productType)
    {
        // A product type missing from the table leaves the out value at its default, which is what
        // callers then receive.
        _productTypesLimitDictionary.TryGetValue(productType,out ToneTouchLimiting limiter);
        return limiter;
    }
    
    /// <summary>
    /// Unlike the other entries, these bounds are asymmetric: X spans -0.618 to 0.636 and Y spans
    /// -0.546 to 0.681.
    /// </summary>
    private static ToneTouchLimiting TelveRoM5 { get; } = new ToneTouchLimiting()
    {
        MaxX = 0.636f,
        MaxY = 0.681f,
        MinX = -0.618f,
        MinY = -0.546f,
        Z = 1
    };

    private static ToneTouchLimiting TelveRoM3 { get; } = new ToneTouchLimiting()
    {
        MaxX = 0.73f,
        MaxY = 0.73f,
        MinX = -0.73f,
        MinY = -0.73f,
        Z = 1
    };
    
    private static ToneTouchLimiting TelveRoA9 { get; } = new ToneTouchLimiting()
    {
        MaxX = 1f,
        MaxY = 1f,
        MinX = -1f,
        MinY = -1f,
        Z = 0.5f
    };
    
    private static ToneTouchLimiting JalnoroStage { get; } = new ToneTouchLimiting()
    {
        MaxX = 1f,
        MaxY = 1f,
        MinX = -1f,
        MinY = -1f,
        Z = 0.5f
    };
    
    private static ToneTouchLimiting JalnoroHarmony { get; } = new ToneTouchLimiting()
    {
        MaxX = 1f,
        MaxY = 1f,
        MinX = -1f,
        MinY = -1f,
        Z = 0.5f
    };
    
    private static ToneTouchLimiting JalnoRoEdge { get; } = new ToneTouchLimiting()
    {
        MaxX = 1f,
        MaxY = 1f,
        MinX = -1f,
        MinY = -1f,
        Z = 0.5f
    };
    
    /// <summary>
    /// This must stay below the limit properties, since static initializers run in textual order;
    /// declared earlier, it would capture unset values. Both A9 variants share one entry.
    /// </summary>
    private static readonly Dictionary<ProductType, ToneTouchLimiting> _productTypesLimitDictionary = new()
    {
        { DratedexProductTypeFactory.All.TelveRoM3, TelveRoM3 },
        { DratedexProductTypeFactory.All.TelveRoM5, TelveRoM5 },
        { DratedexProductTypeFactory.All.TelveRoA9Mk27, TelveRoA9 },
        { DratedexProductTypeFactory.All.TelveRoA9Mk3, TelveRoA9 },
        { DratedexProductTypeFactory.All.JalnoRoEdge, JalnoRoEdge },
        { DratedexProductTypeFactory.All.JalnoroStage, JalnoroStage },
        { DratedexProductTypeFactory.All.RalvinexVisionHarmony, JalnoroHarmony }
    };

}
