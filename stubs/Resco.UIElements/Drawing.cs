// Stand-in for Resco.Drawing (Resco's controls are not served): the gradient, fill direction and
// alignment types the NORRADOR-OM tool's designer code sets, drawn with System.Drawing.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Resco.Drawing
{
    public enum FillDirection { Vertical, LeftToRight, FillLeftToRight }

    public enum Alignment { TopLeft, TopCenter, Center, MiddleCenter, BottomRight }

    /// <summary>A four-colour gradient: start to middle, then middle to end.</summary>
    public class GradientColor
    {
        public GradientColor(Color startColor, Color middleColor1, Color middleColor2, Color endColor,
            int middlePercent1, int middlePercent2, FillDirection fillDirection)
        {
            StartColor = startColor;
            MiddleColor1 = middleColor1;
            MiddleColor2 = middleColor2;
            EndColor = endColor;
            FillDirection = fillDirection;
        }

        public Color StartColor { get; }
        public Color MiddleColor1 { get; }
        public Color MiddleColor2 { get; }
        public Color EndColor { get; }
        public FillDirection FillDirection { get; }

        public bool IsTransparent
        {
            get { return StartColor.A == 0 && EndColor.A == 0 && MiddleColor1.A == 0 && MiddleColor2.A == 0; }
        }

        public void Fill(Graphics graphics, Rectangle rect)
        {
            if (IsTransparent || rect.Width <= 0 || rect.Height <= 0) { return; }
            float angle = FillDirection == FillDirection.Vertical ? 90f : 0f;
            using (var brush = new LinearGradientBrush(rect, StartColor, EndColor, angle))
            {
                var blend = new ColorBlend(3);
                blend.Colors = new[] { StartColor, MiddleColor1, EndColor };
                blend.Positions = new[] { 0f, 0.5f, 1f };
                brush.InterpolationColors = blend;
                graphics.FillRectangle(brush, rect);
            }
        }
    }
}
