namespace OneApp.Controls.Views.Common;

/// <summary>
/// Class creates a drawable where we are using the drawer
/// and drawing a circle on the tier level
/// </summary>
public class ConcentricCircleDrawable : IDrawable
{
    private readonly int _tierLevel;

    public Color CircleColor { get; set; }

    public ConcentricCircleDrawable(int tierLevel, Color color)
    {
        _tierLevel = tierLevel;
        CircleColor = color;
    }

    // Use the dirtyRect to calculate the desired width and height
    // For a circle we are adding 25 % smaller and again 25 % smaller than the way
    // This is being done for 3 tier level
    public void Draw(ICanvas canvas, RectF dirtyRect)
    {
        // A tier of 0 or less draws nothing. Tiers above 3 draw the same as 3.
        if (_tierLevel <= 0)
        {
            return;
        }

        var originalRect = dirtyRect;
        // Circles are drawn from largest to smallest, so the translucent fills layer toward the
        // center.
        DrawCircularPath(canvas, dirtyRect);
        if (_tierLevel > 1)
        {
            // A 75% circle, offset by 12.5% on each side so it stays centered. Example: a 200-wide
            // rect gives 150 wide at X + 25.
            dirtyRect = new RectF(
                originalRect.X + originalRect.Width * 0.25f / 2,
                originalRect.Y + originalRect.Height * 0.25f / 2,
                originalRect.Width * 0.75f,
                originalRect.Height * 0.75f);
            DrawCircularPath(canvas, dirtyRect);
        }

        if (_tierLevel > 2)
        {
            // A 50% circle offset by 25%. Example: a 200-wide rect gives 100 wide at X + 50.
            dirtyRect =
                new RectF(
                    originalRect.X + originalRect.Width * 0.5f / 2,
                    originalRect.Y + originalRect.Height * 0.5f / 2,
                    originalRect.Width * 0.5f,
                    originalRect.Height * 0.5f);
            DrawCircularPath(canvas, dirtyRect);
        }
    }

    private void DrawCircularPath(ICanvas canvas, RectF rect)
    {
        canvas.StrokeColor = CircleColor;
        canvas.FillColor = CircleColor;
        // The radius uses only the width, so a non-square rect still gets a circle sized by its
        // width.
        canvas.FillCircle(rect.Center.X, rect.Center.Y, rect.Width / 2);
        canvas.DrawCircle(rect.Center.X, rect.Center.Y, rect.Width / 2);
    }
}
