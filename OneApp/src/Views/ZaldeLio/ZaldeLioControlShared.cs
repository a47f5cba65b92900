/*
 * Draws a circular direction picker with SkiaSharp and maps touches back to directions. OnPainting
 * sizes everything from the canvas bounds, draws the layout for the type fixed at construction,
 * and stores each drawn path in a field. GetDirectionForPoint later hit-tests touches against
 * those stored paths, so touches only work after at least one paint. A tap is a press/release
 * pair: TouchesBegan records the area under the finger. TouchesEnded selects that area only when
 * the release lands on the same area and it differs from the current selection, then raises
 * DirectionSelectedByUser. SetDirection changes the selection without raising the event.
 */
using OneApp.Dratedex.Models.Zaldelio;
using SkiaSharp;

namespace OneApp.Views.ZaldeLio;

public class ZaldeLioControlShared
{
    private const int FullCircleDegree = 360;

    private const int HalfCircleDegree = 180;

    /// <summary>
    /// Skia measures 0° along the positive x axis and turns clockwise on screen, so subtracting 90
    /// moves angle 0 to the top: GetStartDegree(0) = -90.
    /// </summary>
    private const int AdjustmentDegreesToStartVertically = 90;

    private const int QuarterOfCircleDegree = 90;

    private const int FifthOfCircleDegree = 72;

    private const int AdditionalFakeMaskLengthToEnsureMasking = 1;

    /// <summary>
    /// Every dimension below is designed for a 276-unit square and scaled by SizeMultiplier to the
    /// real size.
    /// </summary>
    private const int OptimalLayerSqaureSize = 276;

    private const int OptimalSpacingBetweenLayerCenterToOut = 8;

    private const int OptimalLineGapBetweenPartlyCircularLayers = 8;

    private const int OptimalCircularLineThickness = 24;

    /// <summary>
    /// Disabled paints use alpha 127 out of 255, which is roughly half opacity.
    /// </summary>
    private const byte DisabledAlpha = 127;

    private readonly ZaldeLioType _zaldeLioType;

    /// <summary>
    /// Four paints cover selected or deselected crossed with enabled or disabled;
    /// GetSelectedStatePaintForPath picks among them.
    /// </summary>
    private readonly SKPaint _selectedPaint = new SKPaint
    {
        IsAntialias = true,
        Style = SKPaintStyle.Fill,
        Color = SKColors.Black
    };

    private readonly SKPaint _selectedDisabledPaint = new SKPaint
    {
        IsAntialias = true,
        Style = SKPaintStyle.Fill,
        Color = SKColors.Black.WithAlpha(DisabledAlpha)
    };

    private readonly SKPaint _deselectedPaint = new SKPaint
    {
        IsAntialias = true,
        Style = SKPaintStyle.Fill,
        Color = new SKColor(140, 142, 146)
    };

    private readonly SKPaint _deselectedDisabledPaint = new SKPaint
    {
        IsAntialias = true,
        Style = SKPaintStyle.Fill,
        Color = new SKColor(140, 142, 146).WithAlpha(DisabledAlpha)
    };

    /// <summary>
    /// Path fields are rebuilt on each paint and kept for hit testing. A type only builds the paths
    /// it draws, so the ZaldeLio90-only paths stay null for ZaldeLio50.
    /// </summary>
    private SKPath _circlePath;

    private SKPath _halfCirclePath;

    private SKPath _slice1Path;

    private SKPath _slice2Path;

    private SKPath _slice3Path;

    private SKPath _slice4Path;

    private SKPath _slice5Path;

    private SKPath _innerSlicePath;

    /// <summary>
    /// Set by TouchesBegan and reset to Unknown only after a successful selection.
    /// </summary>
    private ZaldeLioDirection _pressedZaldeLioDirection;

    private ZaldeLioDirection _selectedDirection;

    /// <summary>
    /// Center, radius and size are recomputed on every paint from the current canvas bounds.
    /// </summary>
    private SKPoint _center;

    private int _radius;

    private int _size;

    public bool IsInteractive { get; set; } = true;

    public bool IsEnabled { get; set; } = true;

    public ZaldeLioControlShared(ZaldeLioType zaldeLioType)
    {
        _zaldeLioType = zaldeLioType;
    }

    public event EventHandler<ZaldeLioDirection> DirectionSelectedByUser;

    /// <summary>
    /// Example: a size of 552 gives a multiplier of 2, so thickness is 48 and spacing and gap are
    /// 16. With a size of 300 the multiplier is about 1.087, and the int casts truncate to
    /// thickness 26, spacing 8 and gap 8.
    /// </summary>
    private double SizeMultiplier => _size / (double)OptimalLayerSqaureSize;

    private int SpacingBetweenLayerCenterToOut => (int)(SizeMultiplier * OptimalSpacingBetweenLayerCenterToOut);

    private int LineGapBetweenPartlyCircularLayers => (int)(SizeMultiplier * OptimalLineGapBetweenPartlyCircularLayers);

    private int CircularLineThickness => (int)(SizeMultiplier * OptimalCircularLineThickness);

    /// <summary>
    /// Simulates actions done when finger is first touching the screen.
    /// </summary>
    /// <param name="touchX">Touch x coordinate translated into canvas coordinates</param>
    /// <param name="touchY">Touch y coordinate translated into canvas coordinates</param>
    /// <returns>Returns true if successful, otherwise returns false, i.e. if not touching specific direction area</returns>
    public bool TouchesBegan(int touchX, int touchY)
    {
        // Disabled or non-interactive controls, and the Unknown type, never record a press.
        if (!CanTouch())
        {
            return false;
        }
        _pressedZaldeLioDirection = GetDirectionForPoint(touchX, touchY);
        return _pressedZaldeLioDirection != ZaldeLioDirection.Unknown;
    }

    /// <summary>
    /// Simulates actions done when finger stops touching the screen or couldn't reach screen because of unexpected parent layout. 
    /// </summary>
    /// <param name="touchX">Touch x coordinate translated into canvas coordinates</param>
    /// <param name="touchY">Touch y coordinate translated into canvas coordinates</param>
    /// <returns>Returns true if successful, otherwise returns false.</returns>
    public bool TouchesEnded(int touchX, int touchY)
    {
        if (!CanTouch())
        {
            return false;
        }
        ZaldeLioDirection releasePoint = GetDirectionForPoint(touchX, touchY);
        // Press and release must hit the same area; pressing Narrow and releasing over Front
        // selects nothing.
        bool successfulTouch = releasePoint == _pressedZaldeLioDirection;
        // Tapping the area that is already selected returns false and raises no event.
        bool isTouchingNewArea = _selectedDirection != releasePoint;

        if (successfulTouch && isTouchingNewArea && releasePoint != ZaldeLioDirection.Unknown)
        {
            _selectedDirection = releasePoint;
            _pressedZaldeLioDirection = ZaldeLioDirection.Unknown;
            // The field is updated before the event fires, so subscribers that read the control
            // see the new selection.
            DirectionSelectedByUser?.Invoke(this, _selectedDirection);
            return true;
        }
        return false;
    }

    public bool SetDirection(ZaldeLioDirection direction)
    {
        // Rejected directions leave the current selection untouched. No repaint happens here; the
        // caller has to invalidate.
        bool canDirectionBeSelected = IsDirectionSupportedForZaldeLio(direction);
        if (canDirectionBeSelected)
        {
            _selectedDirection = direction;
        }
        return canDirectionBeSelected;
    }

    public void OnPainting(SKSurface surface)
    {
        SKCanvas canvas = surface.Canvas;
        canvas.Clear();

        var surfaceWidth = canvas.DeviceClipBounds.Width;
        var surfaceHeight = canvas.DeviceClipBounds.Height;
        // Drawing uses the largest square in the top-left corner: a 400×300 surface gives size
        // 300, radius 150 and center (150,150).
        _size = Math.Min(surfaceWidth, surfaceHeight);
        _radius = _size / 2;

        _center = new SKPoint(_size / 2, _size / 2);

        canvas.Translate(_center); //moving canvas origin from top left corner to center

        // With the origin at the center, the frame spans from -radius to +radius on both axes.
        var controlShapeFrame = new SKRect(-_radius, -_radius, _radius, _radius); //the container for the zaldelio square control
        // For ZaldeLioType.Unknown nothing is drawn after clearing.
        if (_zaldeLioType == ZaldeLioType.ZaldeLio50)
        {
            DrawZaldeLio50Control(canvas, controlShapeFrame);
        }
        else if (_zaldeLioType == ZaldeLioType.ZaldeLio90)
        {
            DrawZaldeLio90Control(canvas, controlShapeFrame);
        }
    }

    private bool CanTouch()
    {
        // The Unknown type never builds any path, so this check also keeps GetDirectionForPoint
        // from touching unbuilt paths.
        if (!IsInteractive || !IsEnabled)
        {
            return false;
        }

        if (_zaldeLioType == ZaldeLioType.Unknown)
        {
            return false;
        }
        return true;
    }

    private void DrawZaldeLio50Control(SKCanvas canvas, SKRect shapeFrame)
    {
        // Each Save/Restore pair limits a clip to one layer. Clipping changes only pixels; the
        // stored paths keep their full shapes for hit testing.
        canvas.Save();

        var leftRightHorizontalLine = CreateHorizontalLinePath();
        // The horizontal band clip cuts that band out of the half circle ring.
        canvas.ClipPath(leftRightHorizontalLine, SKClipOperation.Difference, antialias: true);

        // ZaldeLio50 leaves the outermost layer empty and starts one layer in.
        var halfCircleCrustFrame = ShrinkFrameToNextInnerLayer(shapeFrame);
        DrawHalfCircleSliceCrust(canvas, halfCircleCrustFrame);

        canvas.Restore();
        canvas.Save();

        var starPath = CreateStarPath();
        // The star clip cuts five thin spokes from the center out of the drawing.
        canvas.ClipPath(starPath, SKClipOperation.Difference, antialias: true);

        // The inner slice sits two layers in from the outer frame.
        var innerSliceFrame = ShrinkFrameToNextInnerLayer(halfCircleCrustFrame);
        DrawInnerSlice(canvas, innerSliceFrame);

        canvas.Restore();
    }

    private void DrawZaldeLio90Control(SKCanvas canvas, SKRect shapeFrame)
    {
        // The Omni ring is drawn before the star clip, so the spokes do not cut it.
        DrawOuterCircle(canvas, shapeFrame);

        canvas.Save();

        var starPath = CreateStarPath();
        canvas.ClipPath(starPath, SKClipOperation.Difference, antialias: true);

        var sliceCrustFrame = ShrinkFrameToNextInnerLayer(shapeFrame);
        // The five slice crusts and the inner slice share the star clip, so the spokes separate
        // all of them.
        DrawSliceCrusts(canvas, sliceCrustFrame);

        var innerSliceFrame = ShrinkFrameToNextInnerLayer(sliceCrustFrame);
        DrawInnerSlice(canvas, innerSliceFrame);

        canvas.Restore();
    }

    private SKRect ShrinkFrameToNextInnerLayer(SKRect frame)
    {
        // Each side moves in by one ring plus one spacing: at multiplier 1 the frame goes from
        // ±138 to ±106 to ±74.
        frame.Left += CircularLineThickness + SpacingBetweenLayerCenterToOut;
        frame.Top += CircularLineThickness + SpacingBetweenLayerCenterToOut;
        frame.Right -= CircularLineThickness + SpacingBetweenLayerCenterToOut;
        frame.Bottom -= CircularLineThickness + SpacingBetweenLayerCenterToOut;
        return frame;
    }

    private void DrawOuterCircle(SKCanvas canvas, SKRect controlShapeBox)
    {
        _circlePath = CreateOuterCirclePath(controlShapeBox);
        canvas.DrawPath(_circlePath, GetSelectedStatePaintForPath(ZaldeLioDirection.Omni));
    }

    private void DrawHalfCircleSliceCrust(SKCanvas canvas, SKRect halfCircleCrustFrame)
    {
        // GetStartDegree(90) = 0, the positive x axis. A clockwise 180° sweep runs through the
        // bottom to the left, so the Wide ring is the lower half.
        int startDegree = GetStartDegree(90);
        _halfCirclePath = CreateHalfCircleSliceWithMask(halfCircleCrustFrame, startDegree);
        canvas.DrawPath(_halfCirclePath, GetSelectedStatePaintForPath(ZaldeLioDirection.Wide));
    }

    private void DrawSliceCrusts(SKCanvas canvas, SKRect sliceCrustFrame)
    {
        // Slices start at -90, -18, 54, 126 and 198 and each sweeps 72°, covering the circle
        // clockwise from the top: Front, RightFront, RightBack, LeftBack, LeftFront.
        int startDegree = GetStartDegree(0);
        _slice1Path = CreateSliceWithMask(sliceCrustFrame, startDegree);
        canvas.DrawPath(_slice1Path, GetSelectedStatePaintForPath(ZaldeLioDirection.Front));

        startDegree = GetStartDegree(FifthOfCircleDegree);
        _slice2Path = CreateSliceWithMask(sliceCrustFrame, startDegree);
        canvas.DrawPath(_slice2Path, GetSelectedStatePaintForPath(ZaldeLioDirection.RightFront));

        startDegree = GetStartDegree(FifthOfCircleDegree * 2);
        _slice3Path = CreateSliceWithMask(sliceCrustFrame, startDegree);
        canvas.DrawPath(_slice3Path, GetSelectedStatePaintForPath(ZaldeLioDirection.RightBack));

        startDegree = GetStartDegree(FifthOfCircleDegree * 3);
        _slice4Path = CreateSliceWithMask(sliceCrustFrame, startDegree);
        canvas.DrawPath(_slice4Path, GetSelectedStatePaintForPath(ZaldeLioDirection.LeftBack));

        startDegree = GetStartDegree(FifthOfCircleDegree * 4);
        _slice5Path = CreateSliceWithMask(sliceCrustFrame, startDegree);
        canvas.DrawPath(_slice5Path, GetSelectedStatePaintForPath(ZaldeLioDirection.LeftFront));
    }

    private void DrawInnerSlice(SKCanvas canvas, SKRect innerSliceFrame)
    {
        // GetStartDegree(144) = 54, so the 72° sweep spans 54° to 126°, a wedge centered straight
        // down.
        int startDegree = GetStartDegree(144);
        _innerSlicePath = CreateInnerSlice(innerSliceFrame, startDegree);
        canvas.DrawPath(_innerSlicePath, GetSelectedStatePaintForPath(ZaldeLioDirection.Narrow));
    }

    private int GetStartDegree(int angle) => angle - AdjustmentDegreesToStartVertically;

    /// <summary>
    /// The Enabled flag picks between the opaque and the half-transparent variant of the selected
    /// or deselected paint.
    /// </summary>
    private SKPaint GetSelectedStatePaintForPath(ZaldeLioDirection direction)
    {
        if (_selectedDirection == direction)
        {
            return IsEnabled ? _selectedPaint : _selectedDisabledPaint;
        }
        return IsEnabled ? _deselectedPaint : _deselectedDisabledPaint;
    }

    private SKPath CreateInnerSlice(SKRect shapeBox, int startDegree)
    {
        var path = new SKPath { FillType = SKPathFillType.EvenOdd };
        // The arc plus the line to the center form a pie wedge, which filling closes implicitly.
        path.AddArc(shapeBox, startDegree, FifthOfCircleDegree);
        path.LineTo(0, 0); // connecting to originen at center of circle
        return path;
    }

    private SKPath CreateHalfCircleSliceWithMask(SKRect shapeBox, int startDegree)
    {
        // AddArc starts a new contour. With EvenOdd fill, the smaller inner wedge overlaps the
        // outer one and becomes a hole, leaving a curved band one CircularLineThickness wide.
        var path = new SKPath { FillType = SKPathFillType.EvenOdd };
        path.AddArc(shapeBox, startDegree, HalfCircleDegree);
        path.LineTo(0, 0);
        shapeBox.Top += CircularLineThickness;
        shapeBox.Left += CircularLineThickness;
        shapeBox.Right -= CircularLineThickness;
        shapeBox.Bottom -= CircularLineThickness;
        path.AddArc(shapeBox, startDegree, HalfCircleDegree);
        path.LineTo(0, 0);
        return path;
    }

    /// <summary>
    /// This is the same outer-wedge-minus-inner-wedge construction as the half circle, over 72°
    /// instead of 180°.
    /// </summary>
    private SKPath CreateSliceWithMask(SKRect shapeBox, int startDegree)
    {
        var path = new SKPath { FillType = SKPathFillType.EvenOdd };
        path.AddArc(shapeBox, startDegree, FifthOfCircleDegree);
        path.LineTo(0, 0);
        shapeBox.Top += CircularLineThickness;
        shapeBox.Left += CircularLineThickness;
        shapeBox.Right -= CircularLineThickness;
        shapeBox.Bottom -= CircularLineThickness;
        path.AddArc(shapeBox, startDegree, FifthOfCircleDegree);
        path.LineTo(0, 0);
        return path;
    }

    private SKPath CreateOuterCirclePath(SKRect shapeBox)
    {
        // Two concentric circles with EvenOdd fill leave a ring; at multiplier 1 the outer radius
        // 138 minus 24 gives an inner radius of 114.
        var path = new SKPath { FillType = SKPathFillType.EvenOdd };
        path.AddArc(shapeBox, 0, FullCircleDegree);

        shapeBox.Top += CircularLineThickness;
        shapeBox.Left += CircularLineThickness;
        shapeBox.Right -= CircularLineThickness;
        shapeBox.Bottom -= CircularLineThickness;
        path.AddArc(shapeBox, 0, FullCircleDegree);

        path.LineTo(0, 0);
        return path;
    }

    // When creating horizontal line, we need to make sure that the line always translates into full diameter.
    // Because of that it's going to be always created by LineGapBetweenPartlyCircularLayers / 2 up and down,
    // but always cover full diameter.
    private SKPath CreateHorizontalLinePath()
    {
        var path = new SKPath();
        path.AddRect(new SKRect(-_radius, -LineGapBetweenPartlyCircularLayers / 2, _radius, LineGapBetweenPartlyCircularLayers / 2));
        return path;
    }

    private SKPath CreateStarPath()
    {
        var starPath = new SKPath();

        // Each pass adds a spoke along +x and then rotates the whole path 72°. The first spoke
        // turns five times and ends at 0°, so the spokes end at 0, 72, 144, 216 and 288.
        for (int i = 0; i < 5; i++)
        {
            starPath.AddRect(new SKRect(0, -LineGapBetweenPartlyCircularLayers / 2, _radius, LineGapBetweenPartlyCircularLayers / 2));
            starPath.Transform(SKMatrix.CreateRotationDegrees(FifthOfCircleDegree));
        }

        // Rotating by -90 puts the spokes at -90, -18, 54, 126 and 198, which are exactly the
        // slice boundaries and the inner slice edges.
        starPath.Transform(SKMatrix.CreateRotationDegrees(-QuarterOfCircleDegree));
        return starPath;
    }

    /// <summary>
    /// Transforms coordinates from surface into canvas where the drawing was done.
    /// </summary>
    /// <param name="touchX">Touch x coordinate on the surface</param>
    /// <param name="touchY">Touch y coordinate on the surface</param>
    /// <returns>ZaldeLioDirection with information of presed area.</returns>
    private ZaldeLioDirection GetDirectionForPoint(int touchX, int touchY)
    {
        // This undoes the canvas translation, so surface coordinates compare against paths built
        // around the origin.
        float xTranslatedIntoCanvas = touchX - _center.X;
        float yTranslatedIntoCanvas = touchY - _center.Y;
        var touchPoint = new SKPoint(xTranslatedIntoCanvas, yTranslatedIntoCanvas);

        // Each type checks only the paths it built; the inner slice check below is shared by both.
        if (_zaldeLioType == ZaldeLioType.ZaldeLio50)
        {
            if (_halfCirclePath.Contains(touchPoint.X, touchPoint.Y))
            {
                return ZaldeLioDirection.Wide;
            }
        }
        else if (_zaldeLioType == ZaldeLioType.ZaldeLio90)
        {
            ZaldeLioDirection pressedDirection = GetPressedZaldeLio90DirectionIfAny(touchPoint);
            if (pressedDirection != ZaldeLioDirection.Unknown)
            {
                return pressedDirection;
            }
        }

        if (_innerSlicePath.Contains(touchPoint.X, touchPoint.Y))
        {
            return ZaldeLioDirection.Narrow;
        }

        return ZaldeLioDirection.Unknown;
    }

    private ZaldeLioDirection GetPressedZaldeLio90DirectionIfAny(SKPoint touchPoint)
    {
        float touchXInCanvas = touchPoint.X;
        float touchYInCanvas = touchPoint.Y;

        // The layers never overlap because of the spacing insets, so the check order only matters
        // at shared edges. A point in a gap matches nothing and gives Unknown.
        if (_circlePath.Contains(touchXInCanvas, touchYInCanvas))
            return ZaldeLioDirection.Omni;

        if (_slice1Path.Contains(touchXInCanvas, touchYInCanvas))
            return ZaldeLioDirection.Front;

        if (_slice2Path.Contains(touchXInCanvas, touchYInCanvas))
            return ZaldeLioDirection.RightFront;

        if (_slice3Path.Contains(touchXInCanvas, touchYInCanvas))
            return ZaldeLioDirection.RightBack;

        if (_slice4Path.Contains(touchXInCanvas, touchYInCanvas))
            return ZaldeLioDirection.LeftBack;

        if (_slice5Path.Contains(touchXInCanvas, touchYInCanvas))
            return ZaldeLioDirection.LeftFront;

        return ZaldeLioDirection.Unknown;
    }

    /// <summary>
    /// ZaldeLio50 accepts only Unknown, Narrow and Wide. ZaldeLio90 accepts every direction except
    /// Wide, including Unknown. Any other type accepts none, so SetDirection always returns false
    /// for it.
    /// </summary>
    private bool IsDirectionSupportedForZaldeLio(ZaldeLioDirection direction)
    {
        if (_zaldeLioType == ZaldeLioType.ZaldeLio50)
        {
            return IsDirectionSupportedForZaldeLio50(direction);
        }

        if (_zaldeLioType == ZaldeLioType.ZaldeLio90)
        {
            return direction != ZaldeLioDirection.Wide;
        }
        return false;
    }

    private static bool IsDirectionSupportedForZaldeLio50(ZaldeLioDirection direction)
    {
        return direction == ZaldeLioDirection.Unknown
            || direction == ZaldeLioDirection.Narrow
            || direction == ZaldeLioDirection.Wide;
    }
}
