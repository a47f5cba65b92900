/*
 * Draws a tilting mount as the mount image and the Hing image stacked in one grid cell, plus an
 * optional arc of 30 indicator dots. Angle and ClockwiseEndstop are bindable, and their change
 * handlers store the value in _angle or _endStop and recolour the dots. Angle also rotates the
 * mount image about an anchor near its pivot. The dots are built only once layout reports a new
 * positive width, because the arc radius comes from that width, and building them replays the
 * stored angle and end stop. The anchor is computed once, the first time the mount image has a
 * real size.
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
/// Shows the mount's movement in one direction along a circular path, plus an image rotated to match the angle.
/// </summary>
public class TVMountControl : Grid
{
    /// <summary>
    /// Dots sit 2 degrees apart starting at 90, so the 30 dots span 90 down to 32 degrees. Angles
    /// map to a dot index by dividing by 2.
    /// </summary>
    private const int DotCountPerSide = 30;
    private const int DotSize = 4;
    private const int MiddleFromTop = 50;

    private float _circleRadius;
    private float _angle;
    private List<TVStandIndicatorDot> _dots = new List<TVStandIndicatorDot>();
    private float _endStop;
    private CustomImage _mountImageView = new CustomImage();
    private double _width;
    private CustomImage _hingImageView = new CustomImage();

    private readonly bool _generateDots = true;

    /// <summary>
    /// Initializes the mount control.
    /// </summary>
    /// <param name="product">The mount product to fetch asset images for.</param>
    public TVMountControl(IProduct product, bool generateDots = true)
    {
        _generateDots = generateDots;

        _mountImageView.ProductInfo = product?.ProductInfo;
        _mountImageView.ProductImage = ProductImageType.Stand;
        _mountImageView.Aspect = Aspect.AspectFit;
        _mountImageView.VerticalOptions = LayoutOptions.Start;
        _mountImageView.HorizontalOptions = LayoutOptions.End;
        _mountImageView.Margin = new Thickness(0, 6, 0, 0);
        _mountImageView.SizeChanged += OnMountImageSizeChanged;
        this.AddWithSpan(_mountImageView, 0, 0, 1, 1);

        _hingImageView.ProductInfo = product?.ProductInfo;
        _hingImageView.ProductImage = ProductImageType.Hing;
        _hingImageView.Aspect = Aspect.AspectFit;
        _hingImageView.VerticalOptions = LayoutOptions.Start;
        _hingImageView.HorizontalOptions = LayoutOptions.End;
        _hingImageView.Margin = new Thickness(0, 6, 0, 0);

        // Added after the mount image in the same cell, so the static Hing image is drawn over the
        // rotating mount.
        this.AddWithSpan(_hingImageView, 0, 0, 1, 1);
    }

    /// <summary>
    /// Identifies the Angle property.
    /// </summary>
    public static readonly BindableProperty AngleProperty = BindableProperty.Create(
        nameof(Angle),
        typeof(float),
        typeof(TVStandControl),
        0f,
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
    /// Sets the Endstop value.
    /// </summary>
    /// <param name="maxAngle">The maximum angle.</param>
    public void SetEndStops(float maxAngle)
    {
        _endStop = maxAngle;
        RecolorSingle(_angle);
    }

    /// <summary>
    /// Sets the angle.
    /// </summary>
    /// <param name="angle">The angle.</param>
    public void SetSingleAngle(float angle)
    {
        _angle = angle;
        RecolorSingle(angle);
        RotateImage(angle);
    }

    /// <summary>
    /// Rotates the image using the image anchor.
    /// </summary>
    /// <param name="angle">The angle to rotate by.</param>
    /// <param name="animate">Define whether we should animate the rotation change.</param>
    public void RotateImage(float angle, bool animate = true)
    {
        if (_mountImageView != null)
        {
            if (animate)
            {
                // Negated so the image turns opposite to the bound angle. The 500 ms animation is
                // started and not awaited.
                _mountImageView.RotateTo(-angle, 500);
            }
            else
            {
                _mountImageView.Rotation = -angle;
            }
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
        // Layout passes at an unchanged width are ignored, so dots are rebuilt only when the width
        // really changes. Example: width 100 gives a radius of 90.
        if (_width != width && width > 0)
        {
            _width = width;
            _circleRadius = (int)(Width * 0.9);
            InitializeDesign();
        }
    }

    private static void OnAngleChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is TVMountControl control && newValue is float v)
        {
            control.SetSingleAngle(v);
        }
    }

    private static void OnEndstopChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is TVMountControl control)
        {
            control.SetEndStops(control.ClockwiseEndstop);
        }
    }

    private void OnMountImageSizeChanged(object sender, EventArgs e)
    {
        if (_mountImageView.Bounds.Height > 0 && _mountImageView.Bounds.Width > 0)
        {
            SetAnchorPoint();
            // Unsubscribed after the first usable size, so later resizes keep the first anchor.
            _mountImageView.SizeChanged -= OnMountImageSizeChanged;
        }

    }

    private void InitializeDesign()
    {
        if (_generateDots)
        {
            GenerateDots();
        }
    }

    private void SetAnchorPoint()
    {
        double imageHeight = _mountImageView.Bounds.Height;
        double imageWidth = _mountImageView.Bounds.Width;
        // Places the pivot 40 units in from the right edge and 26 units down from the top.
        // Example: a 200 by 130 image gives AnchorX 0.8 and AnchorY 0.2.
        _mountImageView.AnchorX = (imageWidth - 40) / imageWidth;
        _mountImageView.AnchorY = 1 - ((imageHeight - 26) / imageHeight);
    }

    private void GenerateDots()
    {
        // Old dots leave the grid before rebuilding, so a width change leaves no stale dots.
        foreach (var dot in _dots)
        {
            Children.Remove(dot);
        }

        _dots.Clear();

        for (int i = 0; i < DotCountPerSide; i++)
        {
            var dot = new TVStandIndicatorDot(DotSize);
            float dotSpread = 2;
            // Dot i sits at 90 - 2i degrees. The sine offset becomes the left margin, and the
            // cosine offset plus 50 becomes the top margin. Example with radius 90: dot 0 gets
            // left 0 and top 50, while dot 29, at 32 degrees, gets left about 42.3 and top about
            // 126.3.
            var yPos = _circleRadius * Math.Sin(2 * Math.PI * (90 - (dotSpread * i)) / 360);
            var xPos = _circleRadius * Math.Cos(2 * Math.PI * (90 - (dotSpread * i)) / 360);
            yPos = _circleRadius - yPos;
            xPos += MiddleFromTop;
            dot.HorizontalOptions = LayoutOptions.Start;
            dot.VerticalOptions = LayoutOptions.Start;
            dot.Margin = new Thickness(yPos, xPos, 0, 0);
            Children.Add(dot);
            _dots.Add(dot);
        }

        // When both the angle and the end stop are zero or below, the fresh dots keep their
        // default grey fill.
        if (_angle > 0 || _endStop > 0)
        {
            RecolorSingle(_angle);
        }
    }

    private void RecolorSingle(float angle)
    {
        var degreesPerDot = 2;

        for (int i = 0; i < _dots.Count; i++)
        {
            // Math.Round rounds midpoints to even: angle 10 gives dot 5, and angle 13 (6.5) gives
            // dot 6.
            var mountPos = Math.Round((angle / degreesPerDot));
            var endstopPos = Math.Round((_endStop / degreesPerDot));
            // The dot under the mount turns black. Any angle that maps past the last index pins
            // the black dot to dot 29.
            if (mountPos == i || mountPos >= DotCountPerSide && i == DotCountPerSide - 1)
            {
                _dots[i].Black = true;
            }
            else
            {
                _dots[i].Black = false;
                // Dots before the mount are filled, and dots before the end-stop index get the
                // lighter end-stop shade. Example: angle 10 with end stop 20 fills dots 0-4, makes
                // dot 5 black and shades dots 6-9 lightly.
                _dots[i].SetColor(mountPos > i, endstopPos > i);
            }
        }

        // Fallback for angles that match no dot, such as negative ones: the first dot is marked
        // black so a position is still shown.
        if (_dots.FirstOrDefault(x => x.Black) == null && _dots.Any())
        {
            var dot = _dots.FirstOrDefault();
            if (dot != null)
            {
                dot.Black = true;
            }
        }
    }
}
