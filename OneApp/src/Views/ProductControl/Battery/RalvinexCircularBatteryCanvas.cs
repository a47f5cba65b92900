/*
 * Draws a circular battery indicator on a SkiaSharp canvas. UpdateState stores the battery info,
 * the indicator icon kind and two display flags, then requests a repaint. OnPaintSurface clears
 * the canvas and, when battery info exists, packs that state into one BatteryPainterDataBlock
 * shared by five painters that run in a fixed order. After each paint, a canvas built to hide
 * without a battery can fade itself in.
 */
using OneApp.Controls.Styles;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;
using OneApp.Views.ProductControl.Battery.Painters;

namespace OneApp.Views.ProductControl.Battery;

public class RalvinexCircularBatteryCanvas : SKCanvasView
{
    private readonly bool _shouldHideWhenNoBattery;
    
    private readonly BatteryCenterIconPainter _centerIconPainter = new();
    private readonly BatteryTextPainter _textPainter = new();
    private readonly BatteryArcPainter _arcPainter = new();
    private readonly BatteryIconTopIndicatorPainter _iconTopIndicatorPainter = new();
    private readonly BatteryMaxLimitPainter _maxLimitPainter = new();
    
    private bool _isShowingTimeRemaining;
    private BatteryIndicatorIconsEnum _indicatorIconsIconsEnum;
    private BatteryInfo? _batteryInfo;
    private bool _isRunningChargingAnimation;
    
    public RalvinexCircularBatteryCanvas(bool shouldHideWhenNoBattery)
    {
        _shouldHideWhenNoBattery = shouldHideWhenNoBattery;
        HeightRequest = SharedDimens.CircularBatteryArcHeightInDp;
        WidthRequest = SharedDimens.CircularBatteryArcWidthInDp;
        HorizontalOptions = LayoutOptions.Center;
        VerticalOptions = LayoutOptions.Center;
    }
    
    public void UpdateState(BatteryInfo? batteryInfo, BatteryIndicatorIconsEnum indicatorIconsIconsEnum, bool isShowingTimeRemaining,
        bool isRunningChargingAnimation)
    {
        _batteryInfo = batteryInfo;
        _indicatorIconsIconsEnum = indicatorIconsIconsEnum;
        _isShowingTimeRemaining = isShowingTimeRemaining;
        _isRunningChargingAnimation = isRunningChargingAnimation;
        
        // Painting reads these fields, so all four are stored before the repaint is queued.
        InvalidateSurface();
    }

    protected override void OnPaintSurface(SKPaintSurfaceEventArgs args)
    {
        // Clearing first means a null battery leaves a blank canvas instead of the last drawing.
        args.Surface.Canvas.Clear();

        if (_batteryInfo != null)
        {
            var dataBlock = new BatteryPainterDataBlock(args, _batteryInfo, _indicatorIconsIconsEnum, _isShowingTimeRemaining, _isRunningChargingAnimation);
            // Painters draw in this order, so later ones such as the arc and max-limit marks paint
            // over earlier ones where they overlap.
            _iconTopIndicatorPainter.Draw(dataBlock);
            _textPainter.Draw(dataBlock);
            _centerIconPainter.Draw(dataBlock);
            _arcPainter.Draw(dataBlock);
            _maxLimitPainter.Draw(dataBlock);
        }
        
        FadeInIfBecomingVisible();
        base.OnPaintSurface(args);
    }

    private async void FadeInIfBecomingVisible()
    {
        if (_shouldHideWhenNoBattery)
        {
            // A null info gives a null lifted comparison, which is not true, so both missing info
            // and a level of 0 count as not visible.
            var shouldBeVisible = _batteryInfo?.BatteryLevel > 0;
            // Fades only when the view is fully transparent and should now show. For example,
            // opacity 0 and level 40 resets opacity to 0 and fades to 1 over 400 ms. This method
            // never hides the view.
            if ((Opacity > 0) != shouldBeVisible && shouldBeVisible)
            {
                Opacity = 0;
                await this.FadeTo(1, 400);
            }
        }
    }
}
