/*
 * Draws a filled path centered on the arc area at one third of the canvas height, only when the
 * base class reports that the center icon should show.
 */
using OneApp.Core.Models.Product.Battery;
using OneApp.Styles;
using SkiaSharp;
using SkiaSharp.Views.Maui;

namespace OneApp.Views.ProductControl.Battery.Painters;

public class BatteryCenterIconPainter : BatteryPainterBase
{
	public override void Draw(BatteryPainterDataBlock dataBlock)
	{
		if (!IsShowingCenterLightning(dataBlock))
		{
			return;
		}

		DrawLightningIcon(dataBlock);
	}

	private void DrawLightningIcon(BatteryPainterDataBlock dataBlock)
	{
		var info = dataBlock.Args.Info;
		var canvas = dataBlock.Args.Surface.Canvas;

		canvas.Save();
		TranslateCanvasToStartOfArc(dataBlock);

		var centerX = info.Width * 0.5f;
		var centerY = info.Height * 0.5f;
		// A charge limit tints the icon purple; otherwise it is black.
		var color = dataBlock.HasChargeLimit
			? AutomaticPurpleChargingColor
			: RalvinexColors.RalvinexBlack.ToSKColor();
		var paint = new SKPaint { Color = color, Style = SKPaintStyle.Fill, IsAntialias = true };
		using var path = SKPath.ParseSvgPathData(
			"M19.029 4.28501C19.9762 4.85331 20.2833 6.08183 19.715 7.02899L15.5324 14H20C20.7205 14 21.3854 14.3876 21.7404 15.0146C22.0954 15.6416 22.0857 16.4111 21.715 17.029L15.715 27.029C15.1467 27.9761 13.9182 28.2833 12.971 27.715C12.0238 27.1467 11.7167 25.9182 12.285 24.971L16.4676 18H12C11.2795 18 10.6146 17.6124 10.2596 16.9854C9.90459 16.3584 9.9143 15.5889 10.285 14.971L16.285 4.97101C16.8533 4.02385 18.0818 3.71671 19.029 4.28501Z");

		path.FillType = SKPathFillType.EvenOdd;
		var bounds = path.Bounds;
		// The path's height is scaled to a third of the canvas height. For example, a 228 px tall
		// canvas and a 24-unit tall path give scale 228 / 24 / 3 ≈ 3.17, so the icon is 76 px
		// tall.
		var scale = info.Height / bounds.Height / 3;
		var xTranslation = centerX - (bounds.MidX * scale);
		var yTranslation = centerY - (bounds.MidY * scale);
		var matrix = SKMatrix.CreateTranslation(xTranslation, yTranslation);
		// PreConcat applies the scale before the translation, which is why the offsets above use
		// the scaled midpoint. As a result, the path's center lands on (centerX, centerY) in the
		// already shifted canvas.
		matrix = matrix.PreConcat(SKMatrix.CreateScale(scale, scale));
		path.Transform(matrix);

		canvas.DrawPath(path, paint);
		canvas.Restore();
	}
}
