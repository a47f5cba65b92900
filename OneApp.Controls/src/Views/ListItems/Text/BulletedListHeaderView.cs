using OneApp.Controls.Views.Labels;
using OneApp.Styles;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Controls.Views.ListItems.Text;

/// <summary>
/// Heading of a bulleted list: a header, an optional grey sub-header, and a dot beside the header
/// when the list is a new update.
/// </summary>
public class BulletedListHeaderView : ContentView
{
    public static readonly BindableProperty HeaderTextProperty =
        BindableProperty.Create(nameof(HeaderText), typeof(string), typeof(BulletedListHeaderView), default(string));

    public static readonly BindableProperty SubHeaderTextProperty =
        BindableProperty.Create(nameof(SubHeaderText), typeof(string), typeof(BulletedListHeaderView), default(string));

    public static readonly BindableProperty ShowSubHeaderProperty =
        BindableProperty.Create(nameof(ShowSubHeader), typeof(bool), typeof(BulletedListHeaderView), true);

    public static readonly BindableProperty IsNewUpdateProperty =
        BindableProperty.Create(nameof(IsNewUpdate), typeof(bool), typeof(BulletedListHeaderView), false);

    public BulletedListHeaderView()
    {
        var header = new H4Label { TextColor = RalvinexColors.RalvinexBlack, VerticalOptions = LayoutOptions.Center };
        header.SetBinding(Label.TextProperty, new Binding(nameof(HeaderText), source: this));

        var newDot = new Ellipse { Fill = RalvinexColors.IxsavexBlue, WidthRequest = 8, HeightRequest = 8, VerticalOptions = LayoutOptions.Center };
        newDot.SetBinding(IsVisibleProperty, new Binding(nameof(IsNewUpdate), source: this));

        var subHeader = new B21Label { TextColor = RalvinexColors.MetaGrey };
        subHeader.SetBinding(Label.TextProperty, new Binding(nameof(SubHeaderText), source: this));
        subHeader.SetBinding(IsVisibleProperty, new Binding(nameof(ShowSubHeader), source: this));

        Content = new VerticalStackLayout
        {
            Margin = new Thickness(16, 8),
            Children =
            {
                new HorizontalStackLayout { Spacing = 8, Children = { header, newDot } },
                subHeader
            }
        };
    }

    public string HeaderText
    {
        get => (string)GetValue(HeaderTextProperty);
        set => SetValue(HeaderTextProperty, value);
    }

    public string SubHeaderText
    {
        get => (string)GetValue(SubHeaderTextProperty);
        set => SetValue(SubHeaderTextProperty, value);
    }

    public bool ShowSubHeader
    {
        get => (bool)GetValue(ShowSubHeaderProperty);
        set => SetValue(ShowSubHeaderProperty, value);
    }

    public bool IsNewUpdate
    {
        get => (bool)GetValue(IsNewUpdateProperty);
        set => SetValue(IsNewUpdateProperty, value);
    }
}
