/*
 * Draws a swivel stand as a stand image above two arcs of 26 indicator dots, one on each side of a
 * 4-unit centre column. Angles use 37 as the centred position: values above 37 fall on the left
 * arc and values below 37 on the right. In calibration mode only the chosen side's arc exists, and
 * it is filled up to the angle. Otherwise both arcs and a centre dot are shown, a single black dot
 * marks the position, and dots are filled up to each end stop. Setting Angle or either end stop
 * recolours at once, and flags let GenerateDots repeat that colouring after a width change
 * rebuilds the arcs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalvinexDTO.Models;
using OneApp.Controls.Behaviors;
using OneApp.Controls.Views.Custom;
using OneApp.Core.Interfaces;
using OneApp.Core.Models;
using OneApp.Core.Models.Images;
using OneApp.Styles;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Views.ListeningPosition;

/// <summary>
/// Shows the TV stand's movement with working circles
/// </summary>
public class TVStandControl : Grid
{
    /// <summary>
    /// 26 dots spread over 35 degrees, so each dot stands for about 1.346 degrees when angles are
    /// mapped to dots.
    /// </summary>
    private const int DotCountPerSide = 26;
    private const int DotSize = 4;
    private const int MaxAngle = 35;
    private List<TVStandIndicatorDot> _leftDots = new List<TVStandIndicatorDot>();
    private List<TVStandIndicatorDot> _rightDots = new List<TVStandIndicatorDot>();
    private TVStandIndicatorDot _midDot = new TVStandIndicatorDot(DotSize);
    private int _circleRadius;
    private float _angle;
    private float _clockWiseEndStop;
    private float _counterClockWiseEndStop;
    private CustomImage _imageView = new CustomImage();
    private bool _runSingleColor;
    /// <summary>
    /// These three flags remember the color work requested, so GenerateDots can replay it each
    /// time layout gives a new width.
    /// </summary>
    private bool _runEndstopColor;
    private bool _runRecolor;
    private readonly bool _isLeft;
    private readonly bool _isCalibration;
    private readonly bool _generateDots;
    private double _width;
    /// <summary>
    /// False until the first SetAngle, so the first rotation jumps straight into place and later
    /// ones animate.
    /// </summary>
    private bool _hasInitedMove;

    /// <summary>
    /// Initializes the tv stand control.
    /// </summary>
    /// <param name="product">The tv stand product to fetch asset images for.</param>
    public TVStandControl(IProduct product, bool isLeft, bool isCalibration, bool generateDots = true)
    {
        _generateDots = true;
        _isLeft = isLeft;
        _isCalibration = isCalibration;
        _generateDots = generateDots;
        HeightRequest = 350;
        ColumnSpacing = 0;
        RowSpacing = 0;

        // Column 0 holds the left arc, aligned to its end, and column 2 holds the right arc,
        // aligned to its start. The 4-unit middle column holds the centre dot.
        ColumnDefinitions = new ColumnDefinitionCollection()
        {
            new ColumnDefinition
            {
                Width = GridLength.Star,
            },
            new ColumnDefinition
            {
                Width = 4,
            },
            new ColumnDefinition
            {
                Width = GridLength.Star,
            },
        };

        _imageView.VerticalOptions = LayoutOptions.Start;
        _imageView.ProductInfo = product?.ProductInfo;
        _imageView.ProductImage = ProductImageType.TvStand;
        _imageView.Aspect = Aspect.AspectFit;
        _imageView.Margin = new Thickness(16, 0, 16, 0);
        _imageView.TranslationY = -70;
        this.AddWithSpan(_imageView, 0, 0, 1, 3);
    }

    /// <summary>
    /// Identifies the Angle property.
    /// </summary>
    public static readonly BindableProperty AngleProperty = BindableProperty.Create(
        nameof(Angle),
        typeof(float),
        typeof(TVStandControl),
        37f,
        propertyChanged: OnAngleChanged, defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// Gets or sets the Angle value.
    /// </summary>
    public float Angle
    {
        get { return (float)GetValue(AngleProperty); }
        set { SetValue(AngleProperty, value); }
    }

    /// <summary>
    /// Identifies the ClockwiseEndstop property.
    /// </summary>
    public static readonly BindableProperty ClockwiseEndstopProperty = BindableProperty.Create(
        nameof(ClockwiseEndstop),
        typeof(float),
        typeof(TVStandControl),
        0f,
        propertyChanged: OnEndstopChanged, defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// Gets or sets the ClockwiseEndstop value.
    /// </summary>
    public float ClockwiseEndstop
    {
        get { return (float)GetValue(ClockwiseEndstopProperty); }
        set { SetValue(ClockwiseEndstopProperty, value); }
    }

    /// <summary>
    /// Identifies the CounterClockwiseEndstop property.
    /// </summary>
    public static readonly BindableProperty CounterClockwiseEndstopProperty = BindableProperty.Create(
        nameof(CounterClockwiseEndstop),
        typeof(float),
        typeof(TVStandControl),
        0f,
        propertyChanged: OnEndstopChanged, defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// Gets or sets the CounterClockwiseEndstop value.
    /// </summary>
    public float CounterClockwiseEndstop
    {
        get { return (float)GetValue(CounterClockwiseEndstopProperty); }
        set { SetValue(CounterClockwiseEndstopProperty, value); }
    }

    /// <summary>
    /// Sets the angle.
    /// </summary>
    /// <param name="angle">The angle.</param>
    public void SetAngle(float angle)
    {
        // A calibration control shows one side only, so the angle goes to the side this control
        // was built for.
        if (_isCalibration)
        {
            if (_isLeft)
            {
                SetLeftAngle(angle);
            }
            else
            {
                SetRightAngle(angle);
            }
        }
        else
        {
            SetSingleAngle(angle);
        }

        // Rotation runs in every mode, after the dots are recoloured.
        RotateImage(angle, _hasInitedMove);
        _hasInitedMove = true;
    }

    /// <summary>
    /// Sets the endstops.
    /// </summary>
    /// <param name="maxAngle">The maximum angle.</param>
    /// <param name="minAngle">The minimum angle.</param>
    public void SetEndStops(float maxAngle, float minAngle)
    {
        _clockWiseEndStop = maxAngle;
        _counterClockWiseEndStop = minAngle;
        _runEndstopColor = true;
        ColorEndStops(maxAngle, minAngle);
    }

    /// <summary>
    /// Sets the angle for the single version.
    /// </summary>
    /// <param name="angle">The angle.</param>
    public void SetSingleAngle(float angle)
    {
        _angle = angle;
        _runSingleColor = true;
        RecolorSingle(angle);
    }

    /// <summary>
    /// Sets the left angle for the calibration version.
    /// </summary>
    /// <param name="angle">The angle.</param>
    public void SetLeftAngle(float angle)
    {
        // Converts to degrees past centre on the left side: angle 52 gives 15. SetRightAngle
        // mirrors this, so angle 22 also gives 15 on the right.
        _angle = angle - 37;
        Recolor(_leftDots, _angle);
        _runRecolor = true;
    }

    /// <summary>
    /// Sets the right angle for the calibration version.
    /// </summary>
    /// <param name="angle">The angle.</param>
    public void SetRightAngle(float angle)
    {
        _angle = 37 - angle;
        Recolor(_rightDots, _angle);
        _runRecolor = true;
    }

    /// <summary>
    /// Rotates the image using the image anchor.
    /// </summary>
    /// <param name="angle">The angle to rotate by.</param>
    public void RotateImage(float angle, bool animate = true)
    {
        // The image is rotated relative to the centre position, so angle 37 leaves it unrotated
        // and angle 52 turns it 15 degrees.
        angle -= 37;
        if (animate)
        {
            _imageView.RotateTo(angle, 500);
        }
        else
        {
            _imageView.Rotation = angle;
        }
    }

    /// <summary>
    /// Called when [size allocated].
    /// </summary>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // Only a new positive width rebuilds the arcs. The radius is half the width, e.g. 180 for
        // a width of 360.
        if (width != _width && width > 0)
        {
            _width = width;
            _circleRadius = (int)(width * 0.5);
            if (_generateDots)
            {
                GenerateDots();
            }
        }
    }

    private static void OnAngleChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is TVStandControl control && newValue is float v)
        {
            control.SetAngle(v);
        }
    }

    private static void OnEndstopChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is TVStandControl control)
        {
            control.SetEndStops(control.ClockwiseEndstop, control.CounterClockwiseEndstop);
        }
    }

    private void GenerateDots()
    {
        foreach (var dot in _leftDots)
        {
            Children.Remove(dot);
        }

        _leftDots.Clear();

        foreach (var dot in _rightDots)
        {
            Children.Remove(dot);
        }

        _rightDots.Clear();

        Children.Remove(_midDot);

        // The largest top margin among the dots, i.e. the innermost dot, used to place the centre
        // dot level with it.
        float pad = 0;

        if (_isCalibration)
        {
            if (_isLeft)
            {
                pad = GenerateLeftDots();
            }
            else
            {
                pad = GenerateRightDots();
            }
        }
        else
        {
            pad = GenerateLeftDots();
            // Both sides use the same formula, so the second call returns the same value as the
            // first.
            pad = GenerateRightDots();
            // The centre dot starts black and filled. RecolorSingle later clears its black mark
            // whenever a side dot holds the position.
            _midDot.Black = true;
            _midDot.SetColor(true, false);
            _midDot.VerticalOptions = LayoutOptions.Start;
            _midDot.HorizontalOptions = LayoutOptions.Start;
            _midDot.Margin = new Thickness(0, pad, 0, 0);
            this.Add(_midDot, 1, 0);
        }

        // Replays colouring requested before this rebuild, applying the end stops first and then
        // the angle colouring.
        if (_runEndstopColor)
        {
            ColorEndStops(_clockWiseEndStop, _counterClockWiseEndStop);
        }

        if (_runSingleColor)
        {
            RecolorSingle(_angle);
        }

        if (_runRecolor)
        {
            Recolor(_isLeft ? _leftDots : _rightDots, _angle);
        }
    }

    private float GenerateLeftDots()
    {
        float pad = 0;
        for (int i = 0; i < DotCountPerSide; i++)
        {
            var dot = new TVStandIndicatorDot(DotSize);
            dot.HorizontalOptions = LayoutOptions.End;
            dot.VerticalOptions = LayoutOptions.Start;
            this.Add(dot, 0, 0);
            _leftDots.Add(dot);
            // Dot i sits (i + 0.2) * 1.7 degrees from vertical. The sine gives its sideways
            // offset, and the cosine plus a third of the radius (integer division) gives its top
            // offset. Example with radius 180: dot 0 is about 1 unit out and 240 down, and dot 25,
            // at about 42.8 degrees, is about 122 out and 192 down.
            var xPos = _circleRadius * Math.Sin(2 * Math.PI * ((i + 0.2) * 1.7) / 360);
            var yPos = _circleRadius * Math.Cos(2 * Math.PI * ((i + 0.2) * 1.7) / 360);
            yPos += (_circleRadius / 3);
            pad = yPos > pad ? (float)yPos : pad;
            // The offset goes in the right margin because these dots align to the column's end, so
            // the arc spreads leftward.
            dot.Margin = new Thickness(0, yPos, xPos, 0);
        }

        return pad;
    }

    private float GenerateRightDots()
    {
        float pad = 0;
        for (int i = 0; i < DotCountPerSide; i++)
        {
            var dot = new TVStandIndicatorDot(DotSize);
            dot.HorizontalOptions = LayoutOptions.Start;
            dot.VerticalOptions = LayoutOptions.Start;
            this.Add(dot, 2, 0);
            _rightDots.Add(dot);
            var xPos = _circleRadius * Math.Sin(2 * Math.PI * ((i + 0.2) * 1.7) / 360);
            var yPos = _circleRadius * Math.Cos(2 * Math.PI * ((i + 0.2) * 1.7) / 360);
            yPos += (_circleRadius / 3);
            pad = yPos > pad ? (float)yPos : pad;
            // Mirror of the left arc: the offset is a left margin on start-aligned dots in column
            // 2.
            dot.Margin = new Thickness(xPos, yPos, 0, 0);
        }

        return pad;
    }

    private void RecolorSingle(float angle)
    {
        var degreesPerDot = 35 / (float)DotCountPerSide;
        // -10 is a position no dot can match, so the side the angle is not on gets no black dot.
        float leftMountPos = -10, rightMountPos = -10;
        bool found = false;
        if (angle > 37)
        {
            // Example: angle 52 gives left position 14, which divided by about 1.346 gives 10.4
            // and truncates to dot 10. Angle 36 gives right position 0, which marks right dot 0.
            leftMountPos = angle - 37 - 1;
        }
        else
        {
            rightMountPos = 37 - angle - 1;
        }

        for (int i = 0; i < _leftDots.Count; i++)
        {
            var pos = leftMountPos / degreesPerDot;
            // Only positive positions are truncated. Negative ones stay fractional, so angle 37
            // (right position -1) matches no dot.
            pos = pos > 0 ? (int)pos : pos;
            // Positions at or past 26 pin the black dot to the outermost one.
            _leftDots[i].Black = pos == i || pos >= DotCountPerSide && i == DotCountPerSide - 1;
            found = found ? found : _leftDots[i].Black;
        }

        for (int i = 0; i < _rightDots.Count; i++)
        {
            var pos = rightMountPos / degreesPerDot;
            pos = pos > 0 ? (int)pos : pos;
            _rightDots[i].Black = pos == i || pos >= DotCountPerSide && i == DotCountPerSide - 1;
            found = found ? found : _rightDots[i].Black;
        }

        // If neither side marked a dot, the centre dot takes the black mark instead.
        _midDot.Black = !found;
    }

    private void ColorEndStops(float clockwise, float counterClockwise)
    {
        var degreesPerDot = 35 / (float)DotCountPerSide;
        for (int i = 0; i < _leftDots.Count; i++)
        {
            // Dots closer to centre than the end stop are filled. Example: clockwise 57 gives 20 /
            // 1.346 = 14.86, which truncates to 14 and fills left dots 0-13. Counter-clockwise 17
            // does the same on the right.
            var leftEndstopPos = (int)((clockwise - 37) / degreesPerDot);
            _leftDots[i].SetColor(leftEndstopPos > i, false);
        }

        for (int i = 0; i < _rightDots.Count; i++)
        {
            var rightEndstopPos = (int)((37 - counterClockwise) / degreesPerDot);
            _rightDots[i].SetColor(rightEndstopPos > i, false);
        }
    }

    private void Recolor(List<TVStandIndicatorDot> list, float angle)
    {
        // Fills the dots whose share of the arc is below the angle's share of 35 degrees. Example:
        // angle 15 gives 42.86 percent, and with 26 dots, i / 26 * 100 stays below that for dots
        // 0-11.
        float perc = angle / 35 * 100;
        for (int i = 0; i < list.Count; i++)
        {
            var dotPos = (((float)i / list.Count) * 100) < (perc);
            list[i].Black = false;
            list[i].SetColor(dotPos, false);
        }

        // The outermost filled dot becomes black to mark the current position.
        var dot = list.LastOrDefault(x => x.Orange);
        if (dot != null)
        {
            dot.Black = true;
        }

        // With no filled dots (angle 0 or below), the first dot is marked instead.
        if (list.FirstOrDefault(x => x.Black) == null && list.Any())
        {
            list.FirstOrDefault().Black = true;
        }
    }
}
