namespace OneApp.Helpers.JalnoRoShapeMath;
public class JalnoRoShapeImageHelper
{
    /// <summary>
    /// Width-to-height ratio of one step; a step's height is its width divided by this value.
    /// </summary>
    private const float Ratio = 0.5818318f;

    private Size _stepSize;
    private Size _extraSpace;

    public JalnoRoShapeImageHelper(
        Size imageSize,
        //the highest value of x and y, in one coordinate.
        Coordinate maxTiles)
    {
        // Columns are 3 steps apart with a 1-step margin, so maxTiles.X = 2 gives 1 + 3·3 = 10
        // steps wide; rows are 1 step apart, so Y = 2 gives 4 steps tall.
        var maxX = 1f + 3f * (maxTiles.X + 1);
        var maxY = 1f + (maxTiles.Y + 1);

        var stepXBasedOnWidth = imageSize.Width / maxX;
        var imageHeightBasedOnWidth = maxY * stepXBasedOnWidth / Ratio;

        var stepYBasedOnHeight = imageSize.Height / maxY;
        var imageWidthBasedOnHeight = maxX * (Ratio * stepYBasedOnHeight);

        // Whichever dimension limits the fit sets the step; the spare space in the other dimension
        // is split evenly around the grid by GetPoint.
        if (imageHeightBasedOnWidth <= imageSize.Height)
        {
            //Image height has some extra space when using the width to calculate the step. (Image is too long.)
            stepYBasedOnHeight = stepXBasedOnWidth / Ratio;

            _extraSpace = new Size(0, imageSize.Height - imageHeightBasedOnWidth);
        }
        else
        {
            //Image width has some extra space when using height to calculate the step. (Image is too wide.)
            stepXBasedOnWidth = Ratio * stepYBasedOnHeight;
            _extraSpace = new Size(imageSize.Width - imageWidthBasedOnHeight, 0);
        }

        _stepSize = new Size(stepXBasedOnWidth, stepYBasedOnHeight);

        ImageSize = imageSize;
    }

    public Size ImageSize { get; private set; }

    /*
     * tile size, is big enough to encapsulate the max height, max zoom.
     * the max zoom is : 4 steps wide, 2 steps tall.
     */
    public Size TileSize => new(_stepSize.Width * 4, _stepSize.Height * 2);

    /// <summary>
    /// size of the point marker
    /// </summary>
    public float GetMarkerSize() => (float)(1.5 * _stepSize.Height);

    /// <summary>
    /// the position of a tile's "zero" in a tile's coordinates
    /// </summary>
    public Point GetPoint(Coordinate coordinate)
    {
        // Column x sits at 2 + 3x steps and row y at 1 + y steps, each offset by half the spare
        // space.
        return new Point(((2f + 3f * coordinate.X) * _stepSize.Width) + (_extraSpace.Width / 2), ((1f + coordinate.Y) * _stepSize.Height) + (_extraSpace.Height / 2));
    }


    public (Point Pane, float Zoom) GetPanAndZoom(Coordinate coordinate, Size imageViewSize, Size zoomContainerSize)
    {
        var scaleX = imageViewSize.Width / ImageSize.Width;
        var scaleY = imageViewSize.Height / ImageSize.Height;
        var scale = Math.Min(scaleX, scaleY);

        var pointOfInterest = GetPoint(coordinate);

        // Zoom fits about five tile heights into the container at the view's scale and is never
        // less than 1; the pan moves the point to the centre, with Y negated.
        var panMultiplierY = zoomContainerSize.Height / (TileSize.Height * 5 * scale);
        var zoom = Math.Max(1, panMultiplierY);

        return (new Point(zoom * (ImageSize.Width / 2 - pointOfInterest.X), -zoom * ((ImageSize.Height / 2) - pointOfInterest.Y)), (float)zoom);
    }
}
