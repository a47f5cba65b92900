/*
 * Paints a circular pad onto a SkiaSharp canvas, back to front: a colored glow shifted toward the
 * dot, a white disc, faint two-line diagonal labels, four axis labels, an optional logo at an
 * original position, and the dot. Model positions are relative to the pad radius, with (0,0) at
 * the center and ±1 at the edge. SizeAndCenter derives that radius and center from the canvas size
 * and Margin, and Translate maps view points back into the same units. Label opacity falls with
 * the dot's distance from each label. The painter owns its typefaces, logo bitmap and paints,
 * which Dispose releases.
 */
using Microsoft.Maui.Storage;
using OneApp.Common;
using OneApp.Helpers.Media.Ixsavex;
using OneApp.Utilities;
using SkiaSharp;
using System;
using System.IO;
using System.Linq;
namespace OneApp.Views.Ixsavex
{
    public class IxsaVexPainter : IDisposable
    {
        /// <summary>
        /// Glow offset in pixels for a dot at distance 1 along an axis; DotCenter components are
        /// multiplied by it.
        /// </summary>
        private const float MaxShadowOffsetInPx = 65.0f;
        private const float ShadowSizeInPx = 45.0f;
        private const float DotShadowSizeInPx = 10.0f;
        /// <summary>
        /// Secondary labels sit at 0.55 radius on each diagonal, but their opacity is measured from
        /// the point at 0.65 radius; primary labels sit at 0.9 radius.
        /// </summary>
        private const float SecondaryTextOffset = 0.55f;
        private const float TextAlphaOffset = 0.65f;
        private const float PrimaryTextOffset = 0.9f;
        /// <summary>
        /// The second line of a secondary label is placed 1.1 font sizes below the first.
        /// </summary>
        private const float NextLineOffset = 1.1f;
        private readonly float _dpScale;
        private readonly IxsaVexTexts _texts;
        private readonly SKColor _background;
        private readonly SKTypeface _primaryTypeface;
        private readonly SKTypeface _secondaryTypeface;
        private readonly SKBitmap _ralvinexLogo;
        /// <summary>
        /// Selects a radial gradient instead of a drop-shadow filter for the glow.
        /// </summary>
        private readonly bool _isSlow;

        private SKPaint _transparentWhite = new SKPaint
        {
            IsAntialias = true,
            Style = SKPaintStyle.StrokeAndFill,
            Color = IxsaVexColors.TransparentWhite
        };
        /// <summary>
        /// The dot paint carries a centered shadow blurred by 10 px.
        /// </summary>
        private SKPaint _dotPaint = new SKPaint
        {
            IsAntialias = true,
            Style = SKPaintStyle.StrokeAndFill,
            Color = IxsaVexColors.DotColor,
            ImageFilter = SKImageFilter.CreateDropShadow(0, 0, DotShadowSizeInPx, DotShadowSizeInPx, IxsaVexColors.DotShadow),
        };
        private SKPaint _orignalPaint = new SKPaint
        {
            IsAntialias = true,
            Style = SKPaintStyle.StrokeAndFill,
            Color = IxsaVexColors.OriginalColor
        };

        /// <summary>
        /// Insets subtracted from the canvas before the pad is sized and centered; painting and
        /// Translate both use them.
        /// </summary>
        public SKRectI Margin { get; set; } = new SKRectI(0, 0, 0, 0);

        /// <summary>
        /// The font streams are copied into memory here and are not disposed by the painter. The
        /// logo bitmap is disposed in Dispose.
        /// </summary>
        public IxsaVexPainter(Stream primaryFont, Stream secondaryFont, SKColor background, float dpScale, IxsaVexTexts texts, SKBitmap ralvinexLogo, bool isSlow = false)
        {
            _dpScale = dpScale;
            _texts = texts;
            _background = background;
            _primaryTypeface = CreateTypeface(primaryFont);
            _secondaryTypeface = CreateTypeface(secondaryFont);
            _ralvinexLogo = ralvinexLogo;
            _isSlow = isSlow;
        }

        #region Properties

        /// <summary>
        /// Font sizes in dp, multiplied by the scale.
        /// </summary>
        private float PrimaryFontSize => 15.0f * _dpScale;
        private float SecondaryFontSize => 13.0f * _dpScale;

        #endregion

        #region Public methods

        /// <summary>
        /// Steps run back to front: clear, glow and disc, corner labels, axis labels, logo, and
        /// finally the dot on top.
        /// </summary>
        public void PaintIxsaVex(SKCanvas canvas, IxsaVexCanvasModel model, bool enabled)
        {
            canvas.Clear(_background);
            DrawIxsaVexBackground(canvas, model, enabled);
            DrawSecondaryTexts(canvas, model);
            DrawTexts(canvas, model);
            DrawOriginal(canvas, model);
            DrawDot(canvas, model);
        }

        /// <summary>
        /// Converts a point in view units to pad units: it scales by canvas size over view size,
        /// subtracts the center and divides by the radius. E.g. with view 250x200, canvas 500x400
        /// and no margin, the radius is 160 and the center (250,200), so (250,100) maps to canvas
        /// (500,200) and then to (1.5625, 0), which lies beyond the pad radius.
        /// </summary>
        public RalvinexPoint Translate(RalvinexPoint point, RalvinexPoint viewSize, SKSize canvasSize)
        {
            var (radius, center) = SizeAndCenter((int)canvasSize.Width, (int)canvasSize.Height);
            var canvasPoint = new RalvinexPoint(point.X * canvasSize.Width / viewSize.X, point.Y * canvasSize.Height / viewSize.Y);
            return new RalvinexPoint((canvasPoint.X - center.X) / radius, (canvasPoint.Y - center.Y) / radius);
        }

        /// <summary>
        /// Releases the typefaces, logo and shared paints; the painter cannot paint afterwards.
        /// </summary>
        public void Dispose()
        {
            _primaryTypeface.Dispose();
            _secondaryTypeface.Dispose();
            _ralvinexLogo.Dispose();
            _transparentWhite.Dispose();
            _dotPaint.Dispose();
            _orignalPaint.Dispose();
        }

        #endregion

        #region Private functions

        private void DrawIxsaVexBackground(SKCanvas canvas, IxsaVexCanvasModel model, bool enabled)
        {
            var (radius, center) = SizeAndCenter(canvas);
            // Moves the glow toward the dot, e.g. a dot at (0.5, -1) shifts it 32.5 px right and
            // 65 px up.
            var dotOffsetInPx = new SKPoint(model.DotCenter.X * MaxShadowOffsetInPx, model.DotCenter.Y * MaxShadowOffsetInPx);

            float factorForEnergyEffect = IxsaVexMath.Normalize(model.DotRadius, 1.2f, 3.5f);
            // The glow circle grows by 0.10 times the value Normalize derives from DotRadius
            // against 1.2 and 3.5.
            float factor = 1 + factorForEnergyEffect * 0.10f;

            SKColor glowColor = enabled ? GetGlowColor(model.DotCenter) : GetDisabledColor();

            SKPaint innerPaint;
            // The default path draws only the blurred, offset shadow of the circle and never the
            // circle itself, giving a soft halo pushed toward the dot.
            if (!_isSlow)
            {
                var filter = SKImageFilter.CreateDropShadowOnly(dotOffsetInPx.X, dotOffsetInPx.Y, ShadowSizeInPx, ShadowSizeInPx, glowColor);
                innerPaint = new SKPaint
                {
                    IsAntialias = true,
                    ImageFilter = filter
                };
            }
            else
            {
                // The slow path builds the halo as a radial gradient centered on the shifted
                // point. It is solid glow color up to 75% of its radius and fades to transparent
                // at radius*factor + 45 px.
                var colors = new SKColor[] { glowColor, glowColor.WithAlpha((byte)0) };
                innerPaint = new SKPaint
                {
                    IsAntialias = true,
                    Shader = SKShader.CreateRadialGradient(center + dotOffsetInPx, radius * factor + ShadowSizeInPx, colors, new float[] { 0.75f, 1 }, SKShaderTileMode.Clamp)
                };
                // Set after the gradient is built, so the gradient is painted over a circle twice
                // the pad radius rather than the smaller one.
                factor = 2;
               
            }
            using var whitePaint = new SKPaint
            {
                IsAntialias = true,
                Color = SKColors.White
            };

            // Makes innerPaint disposed at the end of the method.
            using var paint = innerPaint;
            canvas.DrawCircle(center, radius * factor, innerPaint);
            // White disc drawn over the middle of the glow, sized by PaintUtil.OuterRadius from
            // the pad radius.
            canvas.DrawCircle(center, PaintUtil.OuterRadius(radius), whitePaint);
        }

        private SKColor GetGlowColor(RalvinexPoint dotCenter)
        {
            return PaintUtil.GetIxsavexColor(dotCenter, false).ToSKColor();
        }

        private SKColor GetDisabledColor()
        {
            return new SharedColor(115, 115, 115).ToSKColor();
        }

        private void DrawTexts(SKCanvas canvas, IxsaVexCanvasModel model)
        {
            // Axis labels sit at 0.9 radius, aligned toward the center. yCorrection moves the
            // baseline down: a third of the font size for the side labels, a full font size for
            // the top label and nothing for the bottom one.
            AddPrimaryText(canvas, new RalvinexPoint(1f, 0), _texts.Energetic, SKTextAlign.Right, model, PrimaryFontSize / 3);
            AddPrimaryText(canvas, new RalvinexPoint(-1f, 0), _texts.Relaxed, SKTextAlign.Left, model, PrimaryFontSize / 3);
            AddPrimaryText(canvas, new RalvinexPoint(0, -1f), _texts.Bright, SKTextAlign.Center, model, +PrimaryFontSize);
            AddPrimaryText(canvas, new RalvinexPoint(0, 1f), _texts.Warm, SKTextAlign.Center, model, 0);
        }

        private void DrawSecondaryTexts(SKCanvas canvas, IxsaVexCanvasModel model)
        {
            float minAlpha = 0.75f;
            // Each corner alpha is GetAlpha minus 0.75, clamped. Since GetAlpha tops out at 1,
            // this ranges from 0 to 0.25. It stays at 0.25 while the dot is within 0.75 of the
            // diagonal point at 0.65, and is 0 from distance 1 on, e.g. a dot at (-0.65,-0.65)
            // gives LowBass 0.25.
            AddSecondaryText(canvas, new RalvinexPoint(-1f, -1f) * SecondaryTextOffset, _texts.LowBass, Math.Max(0f, Math.Min(1f, GetAlpha(model, new RalvinexPoint(-1f, -1f) * TextAlphaOffset) - minAlpha)));
            AddSecondaryText(canvas, new RalvinexPoint(1f, -1f) * SecondaryTextOffset, _texts.HighTreble, Math.Max(0f, Math.Min(1f, GetAlpha(model, new RalvinexPoint(1f, -1f) * TextAlphaOffset) - minAlpha)));
            AddSecondaryText(canvas, new RalvinexPoint(1f, 1f) * SecondaryTextOffset, _texts.HighBass, Math.Max(0f, Math.Min(1f, GetAlpha(model, new RalvinexPoint(1f, 1f) * TextAlphaOffset) - minAlpha)));
            AddSecondaryText(canvas, new RalvinexPoint(-1f, 1f) * SecondaryTextOffset, _texts.LowTreble, Math.Max(0f, Math.Min(1f, GetAlpha(model, new RalvinexPoint(-1f, 1f) * TextAlphaOffset) - minAlpha)));
        }

        /// <summary>
        /// Uses GetAlpha with a floor of 0.15, so primary labels never vanish. E.g. Energetic at
        /// (1,0) gets 1 with the dot on it, 0.75 with the dot at the center and 0.15 with the dot
        /// at (-1,0).
        /// </summary>
        private void AddPrimaryText(SKCanvas canvas, RalvinexPoint point, string text, SKTextAlign alignment, IxsaVexCanvasModel model, float yCorrection)
        {
            var (radius, center) = SizeAndCenter(canvas);
            var textPoint = new SKPoint(center.X + point.X * radius * PrimaryTextOffset, center.Y + point.Y * radius * PrimaryTextOffset + yCorrection);
            using var paint = GetPaint(alignment, GetAlpha(model, point, 0.15f), _primaryTypeface, PrimaryFontSize, text);
            canvas.DrawText(text, textPoint, paint);
        }

        /// <summary>
        /// Draws both lines centered one under the other; texts must hold at least two strings,
        /// which IxsaVexTexts provides.
        /// </summary>
        private void AddSecondaryText(SKCanvas canvas, RalvinexPoint point, string[] texts, float alpha)
        {
            var (radius, center) = SizeAndCenter(canvas);
            var textPoint = new SKPoint(center.X + point.X * radius, center.Y + point.Y * radius);
            var textPoint2 = new SKPoint(center.X + point.X * radius, center.Y + point.Y * radius + SecondaryFontSize * NextLineOffset);
            using var paint = GetPaint(SKTextAlign.Center, alpha, _secondaryTypeface, SecondaryFontSize, texts[0]+ texts[1]); // render in the same font to avoid missalignments
            canvas.DrawText(texts[0], textPoint, paint);
            canvas.DrawText(texts[1], textPoint2, paint);
        }

        /// <summary>
        /// Copies the stream into memory and rewinds it, so the typeface reads from position 0
        /// whatever the source stream's position.
        /// </summary>
        private SKTypeface CreateTypeface(Stream font)
        {
            var memoryStream = new MemoryStream();
            font.CopyTo(memoryStream);
            memoryStream.Flush();
            memoryStream.Position = 0;
            return SKTypeface.FromStream(memoryStream);
        }

        /// <summary>
        /// Derives opacity from the distance between a point and the dot in pad units: 1.75 minus
        /// the distance, capped at 1 and floored at minValue, so it is full while the distance is
        /// within 0.75.
        /// </summary>
        private float GetAlpha(IxsaVexCanvasModel model, RalvinexPoint point, float minValue = 0)
        {
            float minAlpha = 0.75f;
            float distance = (point - model.DotCenter).Length;

            return Math.Max(minValue, Math.Min(1, 1 - distance + minAlpha));
        }

        /// <summary>
        /// Returns a new paint that the caller disposes; the typeface may be swapped for one that
        /// has glyphs for the text.
        /// </summary>
        private SKPaint GetPaint(SKTextAlign alignment, float alpha, SKTypeface typeface, float fontSize, string textToRender)
        {
            typeface = GetTypefaceSupportingText(typeface, textToRender);
            return new SKPaint
            {
                IsAntialias = true,
                TextSize = fontSize,
                Typeface = typeface,
                TextAlign = alignment,
                Color = IxsaVexColors.TextColor(alpha)
            };
        }

        /// <summary>
        /// Keeps the preferred typeface when every character maps to a glyph. Otherwise it asks the
        /// default font manager for a typeface matching each character in turn, from the first,
        /// until one covers the whole string or every character was tried, and returns the last
        /// candidate either way. Glyph id 0 is the missing-glyph marker.
        /// </summary>
        private SKTypeface GetTypefaceSupportingText(SKTypeface preferedTypeface, string textToRender)
        {
            var typeface = preferedTypeface;
            int i = 0;
            var glyphs = typeface.GetGlyphs(textToRender);
            while (glyphs.Length < textToRender.Length || glyphs.Contains((ushort)0))
            {
                if (i >= textToRender.Length) break;
                typeface = SKFontManager.Default.MatchCharacter(textToRender[i]);
                i++;
                glyphs = typeface.GetGlyphs(textToRender);
            }
            return typeface;
        }

        private void DrawOriginal(SKCanvas canvas, IxsaVexCanvasModel model)
        {
            // The logo is drawn only when the model has an original position.
            if (model.OriginalCenter is { } okDot)
            {
                var (radius, center) = SizeAndCenter(canvas);
                var point = DotPosition(okDot, radius, center);
                float diameter = PaintUtil.CenterRadius(radius) * 2;
                // Fits the bitmap into a square of the center diameter, keeping its aspect ratio,
                // then divides by the dp scale. E.g. diameter 40 and a 200x100 logo give scale 0.2
                // and a 40x20 box, which becomes 20x10 at dp scale 2.
                float scale = Math.Min(diameter / _ralvinexLogo.Width, diameter / _ralvinexLogo.Height);
                var iconSize = new SKSize(_ralvinexLogo.Width * scale / _dpScale, _ralvinexLogo.Height * scale / _dpScale);
                var size = new SKRect(point.X - iconSize.Width / 2, point.Y - iconSize.Height / 2, point.X + iconSize.Width / 2, point.Y + iconSize.Height / 2);
                canvas.DrawBitmap(_ralvinexLogo, size);
            }
        }

        private void DrawDot(SKCanvas canvas, IxsaVexCanvasModel model)
        {
            DrawDot(canvas, model.DotCenter, model.DotRadius, _dotPaint);
        }

        private void DrawDot(SKCanvas canvas, RalvinexPoint dotCenter, float dotRadius, SKPaint paint)
        {
            var (radius, center) = SizeAndCenter(canvas);
            var dotPoint = DotPosition(dotCenter, radius, center);
            // The dot radius is the pad radius times DotRadius / 8, e.g. radius 160 and DotRadius
            // 2 give 40 px.
            float size = radius * dotRadius / 8;
            canvas.DrawCircle(dotPoint, size, paint);
        }

        /// <summary>
        /// Converts pad units to canvas pixels, the inverse of the last step of Translate.
        /// </summary>
        private SKPoint DotPosition(RalvinexPoint relativeCenter, float backgroundRadius, SKPoint canvasCenter)
        {
            return new SKPoint(canvasCenter.X + relativeCenter.X * backgroundRadius, canvasCenter.Y + relativeCenter.Y * backgroundRadius);
        }

        private (float radius, SKPoint center) SizeAndCenter(SKCanvas canvas)
        {
            return SizeAndCenter(canvas.DeviceClipBounds.Width, canvas.DeviceClipBounds.Height);
        }

        /// <summary>
        /// The radius is 80% of half the smaller inner side, truncated to whole pixels, and the
        /// halving is integer division. E.g. 500x400 with no margin gives radius 160 and center
        /// (250,200); with margins of 10 on every side the inner rect is 480x380, giving radius 152
        /// and center (250,200).
        /// </summary>
        private (float radius, SKPoint center) SizeAndCenter(int width, int height)
        {
            var rect = new SKRectI(Margin.Left, Margin.Top, width - Margin.Right, height - Margin.Bottom);
            int radius = (int)(Math.Min(rect.Width, rect.Height) / 2 * 0.8f);
            var center = new SKPoint(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
            return (radius, center);
        }

        #endregion
    }

    /// <summary>
    /// Label texts for the pad. The four corner labels are split into two lines on the token
    /// [break] and always hold exactly two strings.
    /// </summary>
    public struct IxsaVexTexts
    {
        public IxsaVexTexts(string energetic, string relaxed, string bright, string warm, string lowTreble, string highTreble, string lowBass, string highBass)
        {
            Energetic = energetic;
            Relaxed = relaxed;
            Bright = bright;
            Warm = warm;
            LowTreble = MakeSafe(new System.Collections.Generic.List<string>(lowTreble.Split(new[] { "[break]" }, StringSplitOptions.None)).ToArray());
            HighTreble = MakeSafe(new System.Collections.Generic.List<string>(highTreble.Split(new[] { "[break]" }, StringSplitOptions.None)).ToArray());
            LowBass = MakeSafe(new System.Collections.Generic.List<string>(lowBass.Split(new[] { "[break]" }, StringSplitOptions.None)).ToArray());
            HighBass = MakeSafe(new System.Collections.Generic.List<string>(highBass.Split(new[] { "[break]" }, StringSplitOptions.None)).ToArray());
        }

        public string Energetic { get; }
        public string Relaxed { get; }
        public string Bright { get; }
        public string Warm { get; }

        public string[] LowTreble { get; }

        public string[] HighTreble { get; }

        public string[] LowBass { get; }

        public string[] HighBass { get; }

        /// <summary>
        /// Pads or trims to exactly two entries, e.g. Low, Bass, x keeps Low and Bass, and a single
        /// Bass becomes Bass and an empty string.
        /// </summary>
        private static string[] MakeSafe(string[] arr)
        {
            var safe = new string[] { string.Empty, string.Empty };
            for (var i = 0; i < Math.Min(2, arr.Length); i++)
            {
                safe[i] = arr[i];
            }
            return safe;
        }
    }
}
