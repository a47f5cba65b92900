/*
 * Round 24-unit checkbox. Unselected, it is an empty circle with a grey outline; selected, it is a
 * filled yellow circle with a 16-unit checkmark. IsSelected and Show are two-way bindable.
 * Changing IsSelected reapplies the visuals, and changing Show sets the control's visibility. The
 * constructor applies both once, so the initial look matches the default values.
 */
using OneApp.Controls.Views.Custom;
using OneApp.Core.Models.Images;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Styles;

namespace OneApp.Controls.Views.Common;

public class BOCheckbox : ContentView
{
    public static readonly BindableProperty IsSelectedProperty =
        BindableProperty.Create(
            nameof(IsSelected),
            typeof(bool),
            typeof(BOCheckbox),
            default(bool),
            BindingMode.TwoWay,
            propertyChanged: OnVisualChanged);

    public static readonly BindableProperty ShowProperty =
        BindableProperty.Create(
            nameof(Show),
            typeof(bool),
            typeof(BOCheckbox),
            true,
            BindingMode.TwoWay,
            propertyChanged: OnShowChanged);

    private readonly Border _circle;

    private readonly CustomImage _checkmarkImage;

    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }

    public bool Show
    {
        get => (bool)GetValue(ShowProperty);
        set => SetValue(ShowProperty, value);
    }

    public BOCheckbox()
    {
        WidthRequest = HeightRequest = 24;
        Padding = 0;

        _checkmarkImage = new CustomImage
        {
            LocalImage = ImageType.Ralvinex_UI_Icon_Checkmark_16,
            Aspect = Aspect.AspectFit,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            WidthRequest = 16,
            HeightRequest = 16,
            IsVisible = false,
        };

        // A corner radius of 12 on a 24 by 24 border makes it a full circle.
        _circle = new Border
        {
            WidthRequest = 24,
            HeightRequest = 24,
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(12) },
            BackgroundColor = Colors.Transparent,
            Stroke = RalvinexColors.GreyDisabled,
            StrokeThickness = 2,
            Padding = 0,
            Content = _checkmarkImage,
        };

        HorizontalOptions = LayoutOptions.End;
        VerticalOptions = LayoutOptions.Start;
        Content = _circle;
        // Property-changed callbacks do not fire for default values, so the initial state is
        // applied here explicitly.
        ApplyVisualState();
        IsVisible = Show;
    }

    private static void OnVisualChanged(BindableObject bindable, object? oldValue, object? newValue)
    {
        if (bindable is BOCheckbox checkbox)
        {
            checkbox.ApplyVisualState();
        }
    }

    private static void OnShowChanged(BindableObject bindable, object? oldValue, object? newValue)
    {
        // Setting IsVisible directly does not update Show, so the two can disagree.
        if (bindable is BOCheckbox checkbox && newValue is bool isVisible)
        {
            checkbox.IsVisible = isVisible;
        }
    }

    private void ApplyVisualState()
    {
        if (IsSelected)
        {
            _circle.BackgroundColor = RalvinexColors.RalvinexYellow;
            // Selecting sets only the thickness to zero and leaves the stroke color as it was.
            // Unselecting restores both the grey color and the thickness of 2.
            _circle.StrokeThickness = 0;
            _checkmarkImage.IsVisible = true;
        }
        else
        {
            _circle.BackgroundColor = Colors.Transparent;
            _circle.Stroke = RalvinexColors.GreyDisabled;
            _circle.StrokeThickness = 2;
            _checkmarkImage.IsVisible = false;
        }
    }
}
