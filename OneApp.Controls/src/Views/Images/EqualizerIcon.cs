/*
 * Draws a list of integer values as an equalizer on a SkiaSharp canvas in one color. Changing
 * either bindable property invalidates the surface, which makes OnPaintSurface pass the current
 * list and color to the painter.
 */
using OneApp.Controls.Helpers;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Styles;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;

namespace OneApp.Controls.Views.Images;

public class EqualizerIcon : SKCanvasView
{
    public List<int> Equalizer
    {
        get => (List<int>)GetValue(EqualizerProperty);
        set => SetValue(EqualizerProperty, value);
    }

    public Color Color
    {
        get => (Color)GetValue(ColorProperty);
        set => SetValue(ColorProperty, value);
    }

    private readonly EqualizerPainter _painter = new EqualizerPainter();

    public EqualizerIcon()
    {
        BackgroundColor = Colors.Transparent;
    }

    /// <summary>
    /// Runs after each invalidation, so changing items inside the existing list does not redraw;
    /// only assigning a new list or color through the property does.
    /// </summary>
    protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
    {
        _painter.PaintEqualizer(e.Surface.Canvas, Equalizer, Color.ToSKColor());
    }

    private static void OnValuesChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is EqualizerIcon icon)
        {
            icon.InvalidateSurface();
        }
    }

    /// <summary>
    /// This default list is created once, in the static initializer, and is shared by every icon
    /// that never sets its own list.
    /// </summary>
    public static readonly BindableProperty EqualizerProperty =
        BindableProperty.Create(nameof(Equalizer), typeof(List<int>), typeof(EqualizerIcon), new List<int>(), BindingMode.TwoWay, null, OnValuesChanged);
    public static readonly BindableProperty ColorProperty =
        BindableProperty.Create(nameof(Color), typeof(Color), typeof(EqualizerIcon), RalvinexColors.RalvinexBlack, BindingMode.TwoWay, null, OnValuesChanged);
}
