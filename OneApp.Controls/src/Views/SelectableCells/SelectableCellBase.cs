/*
 * Provides a rounded grey cell that fades when disabled and animates to a highlight colour when
 * selected. The constructor binds IsEnabled, IsSelected and SelectedBackgroundColor to same-named
 * properties of the binding context. OnPropertyChanged then turns changes of the first two into
 * opacity and background updates.
 */
using System.Runtime.CompilerServices;

using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;

using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Styles;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Controls.Views.SelectableCells;

public class SelectableCellBase : Border
{
    public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(SelectableCellBase), false, BindingMode.OneWay);

    public static readonly BindableProperty SelectedBackgroundColorProperty = BindableProperty.Create(
        nameof(SelectedBackgroundColor),
        typeof(Color),
        typeof(SelectableCellBase),
        RalvinexColors.RalvinexYellow,
        BindingMode.OneWay
    );

    public SelectableCellBase()
    {
        StrokeThickness = 0;
        StrokeShape = new RoundRectangle
        {
            CornerRadius = 8,
        };
        Padding = new Thickness(0, 0);
        Margin = new Thickness(0, 0);
        BackgroundColor = RalvinexColors.ActionGrey;
        HeightRequest = 44;
        SetBinding(IsEnabledProperty, new Binding(nameof(IsEnabled), BindingMode.OneWay));
        SetBinding(IsSelectedProperty, new Binding(nameof(IsSelected), BindingMode.OneWay));
        SetBinding(SelectedBackgroundColorProperty, new Binding(nameof(SelectedBackgroundColor), BindingMode.OneWay));
    }

    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }

    public Color SelectedBackgroundColor
    {
        get => (Color)GetValue(SelectedBackgroundColorProperty);
        set => SetValue(SelectedBackgroundColorProperty, value);
    }

    /// <summary>
    /// A change to SelectedBackgroundColor alone does not repaint here; the new colour is used on
    /// the next IsSelected change.
    /// </summary>
    protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        if(propertyName == nameof(IsEnabled))
        {
            SetEnabledOpacity();
        }

        if(propertyName == nameof(IsSelected))
        {
            SetSelectedBackground();
        }
    }

    protected void SetEnabledOpacity()
    {
        // Disabled cells stay visible at 30% opacity instead of being hidden.
        Opacity = IsEnabled ? 1.0 : 0.3;
    }

    protected void SetSelectedBackground()
    {
        // The animation is queued on the main thread, so this method can be called from any
        // thread. It returns before the animation runs or finishes, and the animation's result is
        // ignored.
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            _ = await this.BackgroundColorTo(IsSelected ? SelectedBackgroundColor : RalvinexColors.ActionGrey);
        });
    }
}
