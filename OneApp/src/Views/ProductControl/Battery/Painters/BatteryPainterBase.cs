/*
 * Base class for the battery painters. Each subclass draws one layer from a
 * BatteryPainterDataBlock, and this class supplies the arc size, shared colors, the rule for when
 * the center icon replaces the top icon, canvas translations and battery level banding.
 */
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using OneApp.Controls.Styles;
using OneApp.Helpers;
using OneApp.Styles;
using SkiaSharp;
using SkiaSharp.Views.Maui;

namespace OneApp.Views.ProductControl.Battery.Painters;

public abstract class BatteryPainterBase
{
	public abstract void Draw(BatteryPainterDataBlock dataBlock);

	protected float CircleArcSizeInDp =>
		SharedDimens.CircularBatteryArcSizeInDp;

	protected float CircleArcSizeInPx =>
		MainDisplayHelper.ConvertDpsToPixelsFloat(CircleArcSizeInDp);

	protected SKColor GreenChargingColor { get; } = RalvinexColors.SuccessGreen.ToSKColor();

	protected SKColor AutomaticPurpleChargingColor { get; } = RalvinexColors.BatteryPurple.ToSKColor();

	protected SKColor YellowLowColor { get; } = RalvinexColors.RalvinexYellow.ToSKColor();

	protected SKColor RedWarningColor { get; } = RalvinexColors.WarningRed.ToSKColor();

	protected bool IsShowingCenterLightning(BatteryPainterDataBlock dataBlock)
	{
		// The charging animation forces the center icon even when a charge limit is set.
		if (dataBlock.IsRunningChargingAnimation)
		{
			return true;
		}

		return dataBlock is { IsChargingAndFull: true, HasChargeLimit: false };
	}

	protected void TranslateCanvasToStartOfArc(BatteryPainterDataBlock dataBlock)
	{
		var canvas = dataBlock.Args.Surface.Canvas;
		// Shifts the canvas down so the arc's square sits against the bottom edge: a 300 px tall
		// canvas with a 228 px arc moves down by 72 px. Translations accumulate, so the painters
		// wrap this in Save and Restore.
		var heightOfTheArc = dataBlock.Args.Info.Height - CircleArcSizeInPx;
		canvas.Translate(0, heightOfTheArc);
	}

	protected void TranslateCanvasToHorizontalStartOfArc(BatteryPainterDataBlock dataBlock)
	{
		var canvas = dataBlock.Args.Surface.Canvas;
		// Splitting the spare width evenly across both sides centers the arc horizontally.
		var widthOfTheArc = (dataBlock.Args.Info.Width - CircleArcSizeInPx) * 0.5f;
		canvas.Translate(widthOfTheArc, 0);
	}

	protected BatteryLevelStatesEnum GetBatteryLevelState(BatteryInfo? batteryInfo)
	{
		// A null info matches no relational pattern and falls to GreaterThanTwentyPercent. A level
		// of 9 maps to LowerThanTenPercent, 10 and 20 to TenTwentyPercent, and 21 to
		// GreaterThanTwentyPercent.
		return batteryInfo?.BatteryLevel switch
		{
			< 10 => BatteryLevelStatesEnum.LowerThanTenPercent,
			<= 20 => BatteryLevelStatesEnum.TenTwentyPercent,
			_ => BatteryLevelStatesEnum.GreaterThanTwentyPercent,
		};
	}
}
