using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using OneApp.Controls.Extensions;
using OneApp.Helpers;
using OneApp.Styles;
using OneApp.Views.ProductControl.Battery.Helpers;
using SkiaSharp;
using SkiaSharp.Views.Maui;

namespace OneApp.Views.ProductControl.Battery.Painters;

/// <summary>
/// Draws the gauge arc, which starts at 298 degrees and sweeps up to 303 degrees, leaving a 57
/// degree gap.
/// </summary>
public class BatteryArcPainter : BatteryPainterBase
{
	private readonly SKRect _batteryRectInPx;
	private readonly float _batteryArchBackgroundStrokeWidthInPx;

	public BatteryArcPainter()
	{
		_batteryArchBackgroundStrokeWidthInPx = MainDisplayHelper.ConvertDpsToPixelsFloat(5.5);

		// We want to ensure we have the same size to the svg Path
		// SVG: M36.1984 6.73571... This indicates the point where the arc starts 
		// and the first point received is X=36.1984 and Y=6.73571
		// The rest of the commands in the path corresponds to the end of the arc
		// so we want the same size for the battery arc.
		// The endpoint is a little bit lower than the max Y indicated so
		// that is that is why we subtract it here
		var circleArcSize = CircleArcSizeInPx - BatteryArcHelper.BatteryCurrentPowerArchStrokeWidthInPx;
		// The rect starts at the origin; Draw positions it through canvas translations.
		_batteryRectInPx = new SKRect(0, 0, circleArcSize, circleArcSize);
	}

	public override void Draw(BatteryPainterDataBlock dataBlock)
	{
		var canvas = dataBlock.Args.Surface.Canvas;
		canvas.Save();
		TranslateCanvasToStartOfArc(dataBlock);

		// Essentially we need to add some translation to prevent the stroke to be cropped
		// Half of the stroke stays outside the rectangle so we need to add a bit of translation
		var strokeTranslation = BatteryArcHelper.BatteryCurrentPowerArchStrokeWidthInPx * 0.5f;
		canvas.Translate(strokeTranslation, strokeTranslation);
		// Applied after the stroke offset; both translations add up.
		TranslateCanvasToHorizontalStartOfArc(dataBlock);

		// Full and charging without a limit replaces the whole gauge with a closed green ring.
		if (dataBlock is { IsChargingAndFull: true, HasChargeLimit: false })
		{
			DrawFullyChargedCircle(dataBlock);
		}
		else
		{
			// Draw background circle outline first
			DrawBatteryArcBackground(dataBlock);
			if (dataBlock.HasChargeLimit)
			{
				DrawBatteryMaxPowerArc(dataBlock);
			}

			DrawCurrentBatteryPowerArc(dataBlock);
		}

		canvas.Restore();
	}

	private void DrawFullyChargedCircle(BatteryPainterDataBlock dataBlock)
	{
		var canvas = dataBlock.Args.Surface.Canvas;
		var paint = new SKPaint
		{
			Style = SKPaintStyle.Stroke,
			Color = GreenChargingColor,
			StrokeWidth = BatteryArcHelper.BatteryCurrentPowerArchStrokeWidthInPx,
			StrokeCap = SKStrokeCap.Round,
			IsAntialias = true,
		};

		var circlePath = new SKPath();
		circlePath.AddArc(_batteryRectInPx, 0, 360);
		canvas.DrawPath(circlePath, paint);
	}

	private void DrawBatteryArcBackground(BatteryPainterDataBlock dataBlock)
	{
		var canvas = dataBlock.Args.Surface.Canvas;
		var backgroundArcColor = GetBackgroundArcColor(dataBlock);
		var paint = new SKPaint
		{
			Style = SKPaintStyle.Stroke,
			Color = backgroundArcColor,
			StrokeWidth = _batteryArchBackgroundStrokeWidthInPx,
			StrokeCap = SKStrokeCap.Round,
			IsAntialias = true,
		};

		var arcPath = new SKPath();
		arcPath.AddArc(_batteryRectInPx, 298, 303);
		canvas.DrawPath(arcPath, paint);
	}

	private void DrawBatteryMaxPowerArc(BatteryPainterDataBlock dataBlock)
	{
		var canvas = dataBlock.Args.Surface.Canvas;
		var maxPowerArcColor = GetBatteryMaxPowerArcBackgroundColor(dataBlock);
		var maxPowerArcPaint = new SKPaint
		{
			Style = SKPaintStyle.Stroke,
			Color = maxPowerArcColor,
			StrokeWidth = _batteryArchBackgroundStrokeWidthInPx,
			StrokeCap = SKStrokeCap.Round,
			IsAntialias = true,
		};

		// The limit fraction scales the 303 degree sweep, e.g. 0.8 gives 242.4 degrees.
		var maxPowerArcSweepAngle = 303f * dataBlock.ChargeLimitInDecimals;

		// If the battery is charging and is running the charging animation, ensure we are drawing the full now, this prevents showing
		// the circular battery indicator bugging.
		if (dataBlock.IsRunningChargingAnimation)
		{
			maxPowerArcSweepAngle = 303;
		}

		var arcPath = new SKPath();
		arcPath.AddArc(_batteryRectInPx, 298, maxPowerArcSweepAngle);
		canvas.DrawPath(arcPath, maxPowerArcPaint);
	}

	private void DrawCurrentBatteryPowerArc(BatteryPainterDataBlock dataBlock)
	{
		var canvas = dataBlock.Args.Surface.Canvas;
		var currentBatteryPowerArcColor = GetBatteryCurrentPowerArcColor(dataBlock);
		var arcPaint = new SKPaint
		{
			Style = SKPaintStyle.Stroke,
			Color = currentBatteryPowerArcColor,
			StrokeWidth = BatteryArcHelper.BatteryCurrentPowerArchStrokeWidthInPx,
			StrokeCap = SKStrokeCap.Round,
			IsAntialias = true,
		};

		// The level maps linearly to 303 degrees, e.g. 50 gives 151.5. Null info draws a
		// zero-length arc.
		var arcBatteryLevel = dataBlock.BatteryInfo?.BatteryLevel * 3.03f;
		var arcPath = new SKPath();
		arcPath.AddArc(_batteryRectInPx, 298, (float)(arcBatteryLevel ?? 0));

		canvas.DrawPath(arcPath, arcPaint);
	}

	private SKColor GetBackgroundArcColor(BatteryPainterDataBlock dataBlock)
	{
		// With a charge limit set, the limit takes precedence over charging in every colour choice
		// on the arc.
		if (dataBlock.HasChargeLimit)
		{
			return RalvinexColors.ActionGrey.ToSKColor();
		}

		if (dataBlock.IsChargingOrRunningChargingAnimation)
		{
			return RalvinexColors.SuccessGreenSemiTransparent.ToSKColor();
		}

		return RalvinexColors.SelectedGrey.ToSKColor();
	}

	private SKColor GetBatteryMaxPowerArcBackgroundColor(BatteryPainterDataBlock dataBlock)
	{
		if (dataBlock.IsChargingOrRunningChargingAnimation)
		{
			return RalvinexColors.BatteryPurpleSemiTransparent.ToSKColor();
		}

		return RalvinexColors.SelectedGrey.ToSKColor();
	}

	private SKColor GetBatteryCurrentPowerArcColor(BatteryPainterDataBlock dataBlock)
	{
		if (dataBlock.HasChargeLimit)
		{
			return AutomaticPurpleChargingColor;
		}

		if (dataBlock.IsChargingOrRunningChargingAnimation)
		{
			return GreenChargingColor;
		}

		var batteryLevelState = GetBatteryLevelState(dataBlock.BatteryInfo);

		// Low-level colours apply only when there is no limit and no charging.
		return batteryLevelState switch
		{
			BatteryLevelStatesEnum.LowerThanTenPercent => RedWarningColor,
			BatteryLevelStatesEnum.TenTwentyPercent => YellowLowColor,
			_ => RalvinexColors.RalvinexBlack.ToSKColor(),
		};
	}
}
