using Microsoft.Maui.Devices;

namespace OneApp.Controls.Views.Lists;

/// <summary>
/// Grid used for Auto-resize Bullet List headers to prevent size cut-off
/// </summary>
public class ScreenAwareGrid : Grid
{
    public static readonly BindableProperty ScreenWidthSpanProperty = BindableProperty.Create(
        propertyName: nameof(ScreenWidthSpan),
        returnType: typeof(double),
        defaultValue: 1.0,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        declaringType: typeof(ScreenAwareGrid),
        propertyChanged: OnScreenWidthSpanChanged);

    public static readonly BindableProperty HeaderWidthForMeasurementProperty = BindableProperty.Create(
        propertyName: nameof(HeaderWidthForMeasurement),
        returnType: typeof(double),
        defaultValue: 0.0,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        declaringType: typeof(ScreenAwareGrid),
        propertyChanged: OnStartPaddingChanged);

    public static readonly BindableProperty MarginSpacingProperty = BindableProperty.Create(
        propertyName: nameof(MarginSpacing),
        returnType: typeof(double),
        defaultValue: 0.0,
        defaultBindingMode: BindingMode.OneWay,
        validateValue: null,
        declaringType: typeof(ScreenAwareGrid),
        propertyChanged: OnMarginSpacingChanged);

    public ScreenAwareGrid()
    {
        // Runs with the default values, since bound values are not set yet; each property change
        // runs it again.
        AdjustWidth(this);
    }

    /// <summary>
    /// Sets how much of the screen width the headers take up.
    /// </summary>
    public double ScreenWidthSpan
    {
        get => (double)GetValue(ScreenWidthSpanProperty);
        set => SetValue(ScreenWidthSpanProperty, value);
    }

    /// <summary>
    /// Sets the grids width + padding so the total width isn't calculated wrong. Start padding of the parent layout.
    /// </summary>
    public double HeaderWidthForMeasurement
    {
        get => (double)GetValue(HeaderWidthForMeasurementProperty);
        set => SetValue(HeaderWidthForMeasurementProperty, value);
    }

    /// <summary>
    /// Sets the right margin of the grid - affects measurement as well.
    /// </summary>
    public double MarginSpacing
    {
        get => (double)GetValue(MarginSpacingProperty);
        set => SetValue(MarginSpacingProperty, value);
    }

    private static void OnScreenWidthSpanChanged(BindableObject bindable, object? oldValue,
        object? newValue)
    {
        if (bindable is ScreenAwareGrid grid)
        {
            AdjustWidth(grid);
        }
    }

    private static void OnStartPaddingChanged(BindableObject bindable, object? oldValue, object? newValue)
    {
        if (bindable is ScreenAwareGrid grid)
        {
            AdjustWidth(grid);
        }
    }

    private static void OnMarginSpacingChanged(BindableObject bindable, object? oldValue, object? newValue)
    {
        if (bindable is ScreenAwareGrid grid)
        {
            AdjustWidth(grid);
        }
    }

    /// <summary>
    /// Works in device pixels and converts back to device-independent units. For example, width
    /// 1080 px, density 2.75, header 16, margin 16, span 2: (16 + 32 + 8) × 2.75 = 154 px, and
    /// (1080 − 154) / 2 / 2.75 ≈ 168.4.
    /// </summary>
    private static void AdjustWidth(ScreenAwareGrid control)
    {
        DisplayInfo displayInfo = DeviceDisplay.MainDisplayInfo;
        // The right margin uses the raw MarginSpacing, but the measurement multiplies it by the
        // span, once for each header sharing the row.
        control.Margin = new Thickness(0, 0, control.MarginSpacing, 0);
        var columnSpacing = 8; // One less than # of columns - 8dp between each column
        var marginSpacing = control.ScreenWidthSpan * control.MarginSpacing;
        var parentMeasurements = (control.HeaderWidthForMeasurement + marginSpacing +
                                  columnSpacing) * displayInfo.Density;
        // A ScreenWidthSpan of 0 divides by zero and gives infinity.
        var headerWidth = (displayInfo.Width - parentMeasurements) / control.ScreenWidthSpan / displayInfo.Density;
        control.WidthRequest = headerWidth;
    }
}
