using OneApp.Core.Models.Product.Battery;
using OneApp.Helpers;
using OneApp.Views.ProductControl.Battery.Helpers;
using SkiaSharp;
using SkiaSharp.Views.Maui;

namespace OneApp.Views.ProductControl.Battery.Painters;

/// <summary>
/// Marks where a charge limit stops the charge: a dot on the arc at the limit's angle. Nothing is
/// drawn without a limit or during the charging animation, where the arc is drawn full.
/// </summary>
public class BatteryMaxLimitPainter : BatteryPainterBase
{
	public override void Draw(BatteryPainterDataBlock dataBlock)
	{
		if (!dataBlock.HasChargeLimit || dataBlock.IsRunningChargingAnimation)
		{
			return;
		}

		var canvas = dataBlock.Args.Surface.Canvas;
		canvas.Save();
		TranslateCanvasToStartOfArc(dataBlock);
		TranslateCanvasToHorizontalStartOfArc(dataBlock);

		// The arc square and sweep are the arc painter's: start at 298 degrees, 303 degrees for 100%.
		var strokeWidth = BatteryArcHelper.BatteryCurrentPowerArchStrokeWidthInPx;
		var radius = (CircleArcSizeInPx - strokeWidth) * 0.5f;
		var center = CircleArcSizeInPx * 0.5f;
		var angle = (298f + 303f * dataBlock.ChargeLimitInDecimals) * MathF.PI / 180f;
		var x = center + radius * MathF.Cos(angle);
		var y = center + radius * MathF.Sin(angle);

		using var paint = new SKPaint { Color = AutomaticPurpleChargingColor, Style = SKPaintStyle.Fill, IsAntialias = true };
		canvas.DrawCircle(x, y, strokeWidth * 0.5f + MainDisplayHelper.ConvertDpsToPixelsFloat(1), paint);
		canvas.Restore();
	}
}
