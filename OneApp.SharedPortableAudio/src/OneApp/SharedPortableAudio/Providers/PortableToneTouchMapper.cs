/*
 * Looks up fixed tone-touch limits (X and Y bounds plus a Z value) for a product type. Each limit
 * set is one static instance built once, and several product types map to the same instance, so
 * every caller for those types gets the same object. Null, unknown or unlisted product types yield
 * null, and callers must handle that.
 */
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;
using OneApp.SharedPortableAudio.Factories;

namespace OneApp.SharedPortableAudio.Providers;
public static class PortableToneTouchMapper
{
    /// <summary>
    /// Static initializers run in textual order, so these limit properties must stay declared above
    /// the dictionary; moved below it, they would still be null when the dictionary stores them.
    /// </summary>
    private static ToneTouchLimiting Beolit1517 { get; } = new()
    {
        MaxX = 1.0f,
        MaxY = 1.0f,
        MinX = -1.0f,
        MinY = -0.65f,
        Z = 0.3f
    };

    private static ToneTouchLimiting TelveRoP2 { get; } = new()
    {
        MaxX = 0.65f,
        MaxY = 0.7f,
        MinX = -0.7f,
        MinY = -0.6f,
        Z = 1.0f
    };

    private static ToneTouchLimiting TelveRoA1 { get; } = new()
    {
        MaxX = 0.8f,
        MaxY = 1.0f,
        MinX = -1.0f,
        MinY = -0.6f,
        Z = 1.0f
    };

    private static ToneTouchLimiting TelveRoA2 { get; } = new()
    {
        MaxX = 1.0f,
        MaxY = 1.0f,
        MinX = -1.0f,
        MinY = -0.55f,
        Z = 1.0f
    };

    private static ToneTouchLimiting TelveRoS3 { get; } = new()
    {
        MaxX = 1.0f,
        MaxY = 1.0f,
        MinX = -1.0f,
        MinY = -0.45f,
        Z = 1.0f
    };

    private static ToneTouchLimiting TelveRoP6 { get; } = new()
    {
        MaxX = 0.56f,
        MaxY = 0.691f,
        MinX = -0.662f,
        MinY = -0.561f,
        Z = 1.0f
    };

    /// <summary>
    /// Used for the headphone entries below that share symmetric bounds, the same magnitude on
    /// every axis.
    /// </summary>
    private static ToneTouchLimiting HeadphonesLow { get; } = new()
    {
        MaxX = 0.73f,
        MaxY = 0.73f,
        MinX = -0.73f,
        MinY = -0.73f,
        Z = 1.0f
    };

    private static ToneTouchLimiting HeadphonesHigh { get; } = new()
    {
        MaxX = 1.0f,
        MaxY = 1.0f,
        MinX = -1.0f,
        MinY = -1.0f,
        Z = 1.0f
    };

    /// <summary>
    /// Keys rely on ProductType equality for lookup. A duplicate key here makes the collection
    /// initializer's Add throw, which fails type initialization for the whole class on first use.
    /// </summary>
    private static readonly Dictionary<ProductType, ToneTouchLimiting> _productTypesLimitDictionary = new()
    {
        { PortableAudioProductTypeFactory.All.TelveRoP6, TelveRoP6 },
        { PortableAudioProductTypeFactory.All.TelveRoS3, TelveRoS3 },
        { PortableAudioProductTypeFactory.All.TelveRoA1, TelveRoA1 },
        { PortableAudioProductTypeFactory.All.TelveRoP2, TelveRoP2 },
        { PortableAudioProductTypeFactory.All.TelveRoP2b, TelveRoP2 },
        { PortableAudioProductTypeFactory.All.TelveRoA2, TelveRoA2 },
        { PortableAudioProductTypeFactory.All.TelveRoA2MKII, TelveRoA2 },
        { PortableAudioProductTypeFactory.All.Beolit15, Beolit1517 },
        { PortableAudioProductTypeFactory.All.Beolit17, Beolit1517 },
        { PortableAudioProductTypeFactory.All.TelveRoH7, HeadphonesLow },
        { PortableAudioProductTypeFactory.All.TelveRoH8, HeadphonesLow },
        { PortableAudioProductTypeFactory.All.TelveRoH9, HeadphonesLow },
        { PortableAudioProductTypeFactory.All.TelveRoH4, HeadphonesLow },
        { PortableAudioProductTypeFactory.All.TelveRoH5, HeadphonesLow },
        { PortableAudioProductTypeFactory.All.TelveRoE6, HeadphonesLow },
        { PortableAudioProductTypeFactory.All.TelveRoE6Motion, HeadphonesLow },
        { PortableAudioProductTypeFactory.All.TelveRoE8, HeadphonesHigh },
        { PortableAudioProductTypeFactory.All.TelveRoE8MKII, HeadphonesHigh },
        { PortableAudioProductTypeFactory.All.TelveRoE8MKIIMotion, HeadphonesHigh },
        { PortableAudioProductTypeFactory.All.TelveRoH8I, HeadphonesHigh },
        { PortableAudioProductTypeFactory.All.TelveRoH9I, HeadphonesHigh },
        { PortableAudioProductTypeFactory.All.TelveRoH93Gen, HeadphonesHigh },
        { PortableAudioProductTypeFactory.All.TelveRoEarset, HeadphonesHigh },
    };

    public static ToneTouchLimiting GetToneTouchLimit(ProductType productType)
    {
        // This guard also keeps a null key away from TryGetValue, which throws
        // ArgumentNullException for null.
        if (productType == null || productType == ProductType.Unknown)
        {
            return null;
        }

        // On a miss TryGetValue leaves limit at its default of null, so an unmapped type returns
        // null just like Unknown does.
        _productTypesLimitDictionary.TryGetValue(productType, out var limit);

        return limit;
    }
}
