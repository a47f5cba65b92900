using OneApp.Common;
using OneApp.Controls.Helpers;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.ListItems.PlainItemViews;

/// <summary>
/// One tab of a strip: its name over an underline. The selected tab shows a black name and an
/// underline in ActiveColor; the others a grey name and no underline.
/// </summary>
public class TabStripItemView : VerticalStackLayout
{
    public static readonly BindableProperty NameProperty =
        BindableProperty.Create(nameof(Name), typeof(string), typeof(TabStripItemView), null);

    public static readonly BindableProperty IsSelectedProperty =
        BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(TabStripItemView), false, propertyChanged: OnAppearanceChanged);

    private readonly B11Label _label = new()
    {
        HorizontalTextAlignment = TextAlignment.Center,
        Margin = new Thickness(8, 12, 8, 8),
    };

    private readonly BoxView _underline = new() { HeightRequest = 2 };

    private SharedColor? _activeColor;

    public TabStripItemView()
    {
        Spacing = 0;
        _label.SetBinding(Label.TextProperty, new Binding(nameof(Name), source: this));
        Children.Add(_label);
        Children.Add(_underline);
        UpdateAppearance();
    }

    public string Name
    {
        get => (string)GetValue(NameProperty);
        set => SetValue(NameProperty, value);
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
        => ((TabStripItemView)bindable).UpdateAppearance();

    private void UpdateAppearance()
    {
        _underline.Color = IsSelected ? (_activeColor?.ToMauiColor() ?? RalvinexColors.RalvinexBlack) : Colors.Transparent;
        _label.TextColor = IsSelected ? RalvinexColors.RalvinexBlack : RalvinexColors.MetaGrey;
    }
}
