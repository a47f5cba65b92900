namespace OneApp.Controls.Views.Common;

public class ConcentricCircle : GraphicsView
{
    /// <summary>
    /// The alpha of 51 makes the circles translucent, so overlapping tiers stack into darker inner
    /// rings.
    /// </summary>
    private static readonly Color DefaultColor = Color.FromRgba(0, 169, 163, 51);

    public const int HoveringCircleSize = 154;
    private int _tierLevel = 0;

    public ConcentricCircle()
    {
        // The parameterless constructor always draws three tiers.
        Drawable = new ConcentricCircleDrawable(3, DefaultColor);
    }

    public ConcentricCircle(int tierLevel)
    {
        Drawable = new ConcentricCircleDrawable(tierLevel, DefaultColor);
    }

    public Color CircleColor
    {
        // Drawable must stay a ConcentricCircleDrawable, or this cast throws.
        get { return ((ConcentricCircleDrawable)Drawable).CircleColor; }
        set { ((ConcentricCircleDrawable)Drawable).CircleColor = value; }
    }

    /// <summary>
    /// The hovering circle component has a size of 154 pixels, independent of the device size.
    /// Concentric circles when rendered on the UI are placed in such a manner that their center
    /// matches with the center of the hovering circle. To calculate the X,y points based on
    /// the size of the device, use the constant 154. For e.g. while determining x point at 25%,
    /// use the following formula.
    /// xPoint = Width * 0.25 - 154/2.
    /// yPoint = Height * 0.25 - 154/2.
    /// </summary>
    /// <param name="concentricCircleSize">Size as decimal should need on how large the hovering circle needs to be</param>
    /// <param name="concentricCircleDimension">Predicted Position on the concentric circle to align with the hovering circle</param>
    /// <param name="boundsDimension">Width or Height of the screen</param>
    public float CalculateConstant(float concentricCircleSize, float concentricCircleDimension, float boundsDimension) =>
            (boundsDimension * concentricCircleDimension) - ((concentricCircleSize * HoveringCircleSize) / 2);
}
