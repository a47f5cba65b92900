/*
 * Base row for the action cells. It is a 48-unit-high grid with fixed margins and a grey
 * background, and its enabled and visible states follow the bound item. When disabled it dims to
 * 0.3 opacity. When a handler is attached on Android, the native view is clipped to a rounded
 * outline sized from CornerRadius.
 */
using Microsoft.Maui.Handlers;
using OneApp.Controls.Handlers;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Styles;

namespace OneApp.Controls.Views.ListItems.Actions;

public class ActionCellBase : Grid
{
    public ActionCellBase()
    {
        HeightRequest = 48;
        Padding = new Thickness(0);
        Margin = new Thickness(8, 4, 8, 4);
        ColumnSpacing = 0;
        RowSpacing = 0;

        // These bind by path against the inherited BindingContext, so the item view model must
        // expose IsEnabled and IsVisible.
        this.SetBinding(IsEnabledProperty, "IsEnabled");
        this.SetBinding(IsVisibleProperty, "IsVisible");

        BackgroundColor = RalvinexColors.ActionGrey;
    }

    public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(int), typeof(ActionCellBase), 4);
    public int CornerRadius
    {
        get => (int)GetValue(CornerRadiusProperty);
        set => SetValue(CornerRadiusProperty, value);
    }

    protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == "IsEnabled")
        {
            // A disabled cell stays visible but faded.
            Opacity = this.IsEnabled ? 1 : 0.3;
        }
    }

    protected override void OnHandlerChanged()
    {
        base.OnHandlerChanged();
        SetAndroidCornerRadius();
    }

    private void SetAndroidCornerRadius()
    {
        if (Handler is not ViewHandler viewHandler) return;
        if (viewHandler.PlatformView is not Android.Views.View androidPlatformView) return;
            
        androidPlatformView.ClipToOutline = true;
            
        var density = DeviceDisplay.Current.MainDisplayInfo.Density;
        // CornerRadius is in device-independent units, so it is scaled by display density. For
        // example, 4 at density 2.625 becomes 10.5 pixels.
        float radiusInPixels = CornerRadius * (float)density;
            
        androidPlatformView.OutlineProvider = new CustomOutlineProvider(radiusInPixels);
    }
}
