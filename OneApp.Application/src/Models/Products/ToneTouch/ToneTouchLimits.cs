/*
 * Holds one fixed tone-touch limit set per product line, each with minimum and maximum X and Y
 * values and a Z value. Each property is created once by its initializer and returns the same
 * object on every read, so ToneTouchMapper can point several product types at one set. Most sets
 * use Z 1.0. The A9 and Jalnoro sets use 0.5, and only Beolit1517 goes down to 0.3.
 */
using OneApp.Core.Models.Product.Configurations;

namespace OneApp.Application.Models.Products.ToneTouch;

public static class ToneTouchLimits
{
    // Ralvinex1
    public static ToneTouchLimiting Beolit1517 { get; } = new()
    {
        MaxX = 1.0f,
        MaxY = 1.0f,
        MinX = -1.0f,
        MinY = -0.65f,
        Z = 0.3f
    };

    // Ralvinex2
    public static ToneTouchLimiting TelveRoP2 { get; } = new()
    {
        MaxX = 0.65f,
        MaxY = 0.7f,
        MinX = -0.7f,
        MinY = -0.6f,
        Z = 1.0f
    };

    /// <summary>
    /// X is lopsided here: MaxX is 0.8, while MinX reaches -1.0.
    /// </summary>
    public static ToneTouchLimiting TelveRoA1 { get; } = new()
    {
        MaxX = 0.8f,
        MaxY = 1.0f,
        MinX = -1.0f,
        MinY = -0.6f,
        Z = 1.0f
    };

    /// <summary>
    /// This set matches TelveRoS3 below except for MinY, which is -0.55 here and -0.45 there.
    /// </summary>
    public static ToneTouchLimiting TelveRoA2 { get; } = new()
    {
        MaxX = 1.0f,
        MaxY = 1.0f,
        MinX = -1.0f,
        MinY = -0.55f,
        Z = 1.0f
    };

    public static ToneTouchLimiting TelveRoS3 { get; } = new()
    {
        MaxX = 1.0f,
        MaxY = 1.0f,
        MinX = -1.0f,
        MinY = -0.45f,
        Z = 1.0f
    };

    /// <summary>
    /// Given to three decimals; no bound here reaches ±1.0.
    /// </summary>
    public static ToneTouchLimiting TelveRoP6 { get; } = new()
    {
        MaxX = 0.56f,
        MaxY = 0.691f,
        MinX = -0.662f,
        MinY = -0.561f,
        Z = 1.0f
    };

    // TelveRoH7 and other headphones
    public static ToneTouchLimiting HeadphonesLow { get; } = new()
    {
        MaxX = 0.73f,
        MaxY = 0.73f,
        MinX = -0.73f,
        MinY = -0.73f,
        Z = 1.0f
    };

    /// <summary>
    /// A full ±1.0 range like the A9 set below, but with Z 1.0 instead of 0.5.
    /// </summary>
    public static ToneTouchLimiting HeadphonesHigh { get; } = new()
    {
        MaxX = 1.0f,
        MaxY = 1.0f,
        MinX = -1.0f,
        MinY = -1.0f,
        Z = 1.0f
    };

    // telvero M5
    public static ToneTouchLimiting TelveRoM5 { get; } = new()
    {
        MaxX = 0.636f,
        MaxY = 0.681f,
        MinX = -0.618f,
        MinY = -0.546f,
        Z = 1.0f
    };

    /// <summary>
    /// Holds the same values as HeadphonesLow but is a separate object, so editing either one in
    /// code leaves the other untouched.
    /// </summary>
    public static ToneTouchLimiting TelveRoM3 { get; } = new()
    {
        MaxX = 0.73f,
        MaxY = 0.73f,
        MinX = -0.73f,
        MinY = -0.73f,
        Z = 1.0f
    };

    // TelveroA9 and other A9 variants
    public static ToneTouchLimiting TelveRoA9 { get; } = new()
    {
        MaxX = 1.0f,
        MaxY = 1.0f,
        MinX = -1.0f,
        MinY = -1.0f,
        Z = 0.5f
    };

    /// <summary>
    /// The Stage, Harmony and Edge sets repeat the TelveRoA9 values as separate objects, so each
    /// product's limits can be edited on its own.
    /// </summary>
    public static ToneTouchLimiting JalnoroStage { get; } = new()
    {
        MaxX = 1.0f,
        MaxY = 1.0f,
        MinX = -1.0f,
        MinY = -1.0f,
        Z = 0.5f
    };

    public static ToneTouchLimiting JalnoroHarmony { get; } = new()
    {
        MaxX = 1.0f,
        MaxY = 1.0f,
        MinX = -1.0f,
        MinY = -1.0f,
        Z = 0.5f
    };

    public static ToneTouchLimiting JalnoRoEdge { get; } = new()
    {
        MaxX = 1.0f,
        MaxY = 1.0f,
        MinX = -1.0f,
        MinY = -1.0f,
        Z = 0.5f
    };
}
