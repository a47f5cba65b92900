using Microsoft.Maui.Controls.Shapes;
using OneApp.Common;
using OneApp.Controls.Helpers;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.ListItems.PlainItemViews;

/// <summary>
/// Rounded grid tile with a centred text. A selected tile is filled with ActiveColor and shows its
/// text in white; an unselected one is grey with black text.
/// </summary>
public class GridItemView : Border
{
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(GridItemView), null);

    public static readonly BindableProperty IsSelectedProperty =
        BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(GridItemView), false, propertyChanged: OnAppearanceChanged);

    private readonly B11Label _label = new()
    {
        HorizontalTextAlignment = TextAlignment.Center,
        VerticalTextAlignment = TextAlignment.Center,
        Margin = new Thickness(8, 12),
    };

    private SharedColor? _activeColor;

    public GridItemView()
    {
        StrokeThickness = 0;
        StrokeShape = new RoundRectangle { CornerRadius = 8 };
        _label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
        Content = _label;
        UpdateAppearance();
    }

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }

    public SharedColor? ActiveColor
    {
        get => _activeColor;
        set
        {
            _activeColor = value;
            UpdateAppearance();
        }
    }

    private static void OnAppearanceChanged(BindableObject bindable, object oldValue, object newValue)
        => ((GridItemView)bindable).UpdateAppearance();

    private void UpdateAppearance()
    {
        BackgroundColor = IsSelected ? (_activeColor?.ToMauiColor() ?? RalvinexColors.RalvinexBlack) : RalvinexColors.ActionGrey;
        _label.TextColor = IsSelected ? RalvinexColors.RalvinexWhite : RalvinexColors.RalvinexBlack;
    }
}
