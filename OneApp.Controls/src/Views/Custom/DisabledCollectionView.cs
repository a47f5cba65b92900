/*
 * Adds a bindable IsScrollEnabled flag to a CollectionView. It defaults to true and binds two-way
 * by default, and this class only stores the flag.
 */
using OneApp.Core.Interfaces;

namespace OneApp.Controls.Views.Custom;

public class DisabledCollectionView : CollectionView , IDisableScroll
{
    public static readonly BindableProperty IsScrollEnabledProperty =
        BindableProperty.Create(nameof(IsScrollEnabled), typeof(bool), typeof(DisabledCollectionView), true, BindingMode.TwoWay);

    public bool IsScrollEnabled
    {
        get => (bool)GetValue(IsScrollEnabledProperty);
        set => SetValue(IsScrollEnabledProperty, value);
    }
}
