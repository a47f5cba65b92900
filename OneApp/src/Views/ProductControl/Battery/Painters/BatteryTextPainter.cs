using OneApp.Core.Models.Product.Battery;
using OneApp.Helpers;
using OneApp.Styles;
using SkiaSharp;
using SkiaSharp.Views.Maui;

namespace OneApp.Views.ProductControl.Battery.Painters;

/// <summary>
/// Writes the level ("80%") in the middle of the gauge, or the remaining play time ("5h 20m")
/// while the time is being shown and known. Nothing is written while the centre bolt shows.
/// </summary>
public class BatteryTextPainter : BatteryPainterBase
{
	private readonly EmbeddedFontRetriever _fontRetriever = new();

	public override void Draw(BatteryPainterDataBlock dataBlock)
	{
		if (IsShowingCenterLightning(dataBlock))
		{
			return;
		}

		var text = GetText(dataBlock);
		if (string.IsNullOrEmpty(text))
		{
			return;
		}

		var info = dataBlock.Args.Info;
		var canvas = dataBlock.Args.Surface.Canvas;
		canvas.Save();
		TranslateCanvasToStartOfArc(dataBlock);

		var color = GetBatteryLevelState(dataBlock.BatteryInfo) == BatteryLevelStatesEnum.LowerThanTenPercent && !dataBlock.IsCharging
			? RedWarningColor
			: RalvinexColors.RalvinexBlack.ToSKColor();
		using var paint = new SKPaint { Color = color, IsAntialias = true };
		using var font = new SKFont(_fontRetriever.GetBoldTypeFace() ?? SKTypeface.Default, MainDisplayHelper.ConvertDpsToPixelsFloat(dataBlock.IsShowingTimeRemaining ? 14 : 17));

		// Centred on the arc square: the baseline sits half the text height below its middle.
		var textWidth = font.MeasureText(text, out var bounds, paint);
		var x = (info.Width - textWidth) * 0.5f;
		var y = CircleArcSizeInPx * 0.5f - bounds.MidY;
		canvas.DrawText(text, x, y, SKTextAlign.Left, font, paint);
		canvas.Restore();
	}

	private static string GetText(BatteryPainterDataBlock dataBlock)
	{
		var batteryInfo = dataBlock.BatteryInfo;
		if (dataBlock.IsShowingTimeRemaining && batteryInfo?.RemainingPlayTime is TimeSpan remaining)
		{
			var hours = (int)remaining.TotalHours;
			return hours > 0 ? $"{hours}h {remaining.Minutes}m" : $"{remaining.Minutes}m";
		}

		return batteryInfo?.BatteryLevel is int level ? $"{level}%" : string.Empty;
	}
}
