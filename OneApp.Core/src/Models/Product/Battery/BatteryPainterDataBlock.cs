using OneApp.Core.Models.Product.Power;
using SkiaSharp.Views.Maui;

namespace OneApp.Core.Models.Product.Battery;

/// <summary>
/// What the battery gauge's painters draw in one paint pass: the surface and the battery state.
/// </summary>
public class BatteryPainterDataBlock
{
    public BatteryPainterDataBlock(SKPaintSurfaceEventArgs args, BatteryInfo? batteryInfo, BatteryIndicatorIconsEnum indicatorIconsIcons,
        bool isShowingTimeRemaining, bool isRunningChargingAnimation)
    {
        Args = args;
        BatteryInfo = batteryInfo;
        IndicatorIconsIcons = indicatorIconsIcons;
        IsShowingTimeRemaining = isShowingTimeRemaining;
        IsRunningChargingAnimation = isRunningChargingAnimation;
    }

    public SKPaintSurfaceEventArgs Args { get; }

    public BatteryInfo? BatteryInfo { get; }

    public BatteryIndicatorIconsEnum IndicatorIconsIcons { get; }

    public bool IsShowingTimeRemaining { get; }

    public bool IsRunningChargingAnimation { get; }

    public bool IsCharging => BatteryInfo?.ChargeState == BatteryChargeState.Charging;

    public bool IsChargingOrRunningChargingAnimation => IsCharging || IsRunningChargingAnimation;

    public bool IsChargingAndFull => IsCharging && BatteryInfo?.BatteryLevel >= 100;

    /// <summary>
    /// A limit below full; products report none as null, -1 or 100.
    /// </summary>
    public bool HasChargeLimit => BatteryInfo?.ChargeLimit is > 0 and < 100;

    /// <summary>
    /// The charge limit as a fraction, e.g. 0.8 for 80 percent; 1 without a limit.
    /// </summary>
    public float ChargeLimitInDecimals => HasChargeLimit ? BatteryInfo!.ChargeLimit!.Value / 100f : 1f;
}
