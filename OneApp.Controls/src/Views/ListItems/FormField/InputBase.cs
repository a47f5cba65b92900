/*
 * Serves as the grid base for form inputs: fixed 48 height, grey background, and bindable border
 * and corner values that are pushed to the native Android view. IsActive true paints a black
 * border one unit wide, and false clears it. Border changes reach the native view only once a
 * handler with a platform view exists, and OnHandlerChanged applies them when that view appears.
 */
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Platform;
using OneApp.Controls.Handlers;
using OneApp.Styles;

namespace OneApp.Controls.Views.ListItems.FormField;


/// <summary>
///     Represents the active state of the view or the title of the view.
/// </summary>
public class InputBase : Grid
{
    public InputBase()
    {
        HeightRequest = 48;
        Padding = 0;
        Margin = new Thickness(8, 4);
        BackgroundColor = RalvinexColors.ActionGrey;
        ColumnSpacing = 0;
        RowSpacing = 0;
        
        // Bind the is enabled property
        this.SetBinding(IsEnabledProperty, nameof(IsEnabled));
    }

    /// <summary>
    /// Defaults to false, so no border is drawn until something sets it.
    /// </summary>
    public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(
        nameof(IsActive),
        typeof(bool),
        typeof(InputBase),
        false,
        BindingMode.OneWay);

    public bool IsActive
    {
        get => (bool)GetValue(IsActiveProperty);
        set => SetValue(IsActiveProperty, value);
    }

    public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(
        nameof(BorderWidth),
        typeof(float),
        typeof(InputBase),
        0F,
        BindingMode.OneWay);

    public float BorderWidth
    {
        get => (float)GetValue(BorderWidthProperty);
        set => SetValue(BorderWidthProperty, value);
    }

    public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(
        nameof(BorderColor),
        typeof(Color),
        typeof(InputBase),
        Colors.Transparent,
        BindingMode.OneWay);

    public Color BorderColor
    {
        get => (Color)GetValue(BorderColorProperty);
        set => SetValue(BorderColorProperty, value);
    }

    /// <summary>
    /// Read only inside SetBordersAndroid, so changing it alone does not reapply the outline until
    /// a border or handler change occurs.
    /// </summary>
    public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(
        nameof(CornerRadius),
        typeof(int),
        typeof(InputBase),
        4,
        BindingMode.OneWay);

    public int CornerRadius
    {
        get => (int)GetValue(CornerRadiusProperty);
        set => SetValue(CornerRadiusProperty, value);
    }

    protected override void OnPropertyChanged(string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == nameof(IsActive))
        {
            // SetFocus changes BorderColor and BorderWidth in turn, and each change re-enters this
            // method, so the native border is rebuilt twice.
            SetFocus(IsActive);
        }
        else if (propertyName is nameof(BorderWidth) or nameof(BorderColor))
        {
            // Skips native work before the handler exists; OnHandlerChanged applies the values
            // later.
            if (Handler?.PlatformView != null)
            {
                SetBordersAndroid();
            }
        }
    }

    private void SetFocus(bool isFocused)
    {
        BorderColor = isFocused ? Colors.Black : Colors.Transparent;
        BorderWidth = isFocused ? 1 : 0;
    }

    protected override void OnHandlerChanged()
    {
        base.OnHandlerChanged();
        SetBordersAndroid();
    }

    private void SetBordersAndroid()
    {
        // Returns early whenever there is no Android native view, such as before a handler is
        // attached.
        if (Handler?.PlatformView is not Android.Views.View androidView) return;
        
        // This Border object only carries the stroke thickness and colour into UpdateBorderStroke.
        var border = new Border();
        border.StrokeThickness = BorderWidth;
        border.Stroke = new SolidColorBrush(BorderColor);
        androidView.UpdateBorderStroke(border);
        
        androidView.SetBackgroundColor(BackgroundColor.ToAndroid());
        androidView.ClipToOutline = true;
        // With the default CornerRadius of 4, the outline provider receives 8. ClipToOutline then
        // clips the content to that rounded shape.
        var cornerRadius = CornerRadius * 2; // Android needs 2x the cornerRadius for some reason
        androidView.OutlineProvider = new CustomOutlineProvider(cornerRadius);
    }
}
