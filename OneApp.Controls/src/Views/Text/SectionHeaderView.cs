using System.Windows.Input;
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.FontImage;
using OneApp.Styles;

namespace OneApp.Controls.Views.Text;

/// <summary>
/// Heading of a page section: a title, a grey subtitle under it and an optional font icon at the
/// end that runs a command when tapped. A text left empty is not shown.
/// </summary>
public class SectionHeaderView : ContentView
{
    public static readonly BindableProperty TitleProperty =
        BindableProperty.Create(nameof(Title), typeof(string), typeof(SectionHeaderView), default(string));

    public static readonly BindableProperty SubTitleProperty =
        BindableProperty.Create(nameof(SubTitle), typeof(string), typeof(SectionHeaderView), default(string));

    public static readonly BindableProperty FontImageProperty =
        BindableProperty.Create(nameof(FontImage), typeof(FontImageEnum), typeof(SectionHeaderView), FontImageEnum.None, propertyChanged: OnFontImageChanged);

    public static readonly BindableProperty TapFontImageCommandProperty =
        BindableProperty.Create(nameof(TapFontImageCommand), typeof(ICommand), typeof(SectionHeaderView));

    private readonly CustomImage _icon = new() { WidthRequest = 24, HeightRequest = 24, VerticalOptions = LayoutOptions.Center, IsVisible = false };

    public SectionHeaderView()
    {
        Margin = new Thickness(16, 8);

        var title = new H3Label { TextColor = RalvinexColors.RalvinexBlack };
        title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
        title.SetBinding(IsVisibleProperty, new Binding(nameof(Title), source: this, converter: new IsStringNotNullOrEmptyConverter()));

        var subTitle = new B21Label { TextColor = RalvinexColors.MetaGrey };
        subTitle.SetBinding(Label.TextProperty, new Binding(nameof(SubTitle), source: this));
        subTitle.SetBinding(IsVisibleProperty, new Binding(nameof(SubTitle), source: this, converter: new IsStringNotNullOrEmptyConverter()));

        var icon = _icon;
        icon.SetBinding(CustomImage.FontImageProperty, new Binding(nameof(FontImage), source: this));
        var tapGesture = new TapGestureRecognizer();
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(TapFontImageCommand), source: this));
        icon.GestureRecognizers.Add(tapGesture);

        var grid = new Grid
        {
            ColumnSpacing = 8,
            ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) }
        };
        grid.Add(new VerticalStackLayout { Children = { title, subTitle } }, 0, 0);
        grid.Add(icon, 1, 0);
        Content = grid;
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string SubTitle
    {
        get => (string)GetValue(SubTitleProperty);
        set => SetValue(SubTitleProperty, value);
    }

    public FontImageEnum FontImage
    {
        get => (FontImageEnum)GetValue(FontImageProperty);
        set => SetValue(FontImageProperty, value);
    }

    public ICommand TapFontImageCommand
    {
        get => (ICommand)GetValue(TapFontImageCommandProperty);
        set => SetValue(TapFontImageCommandProperty, value);
    }

    private static void OnFontImageChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is SectionHeaderView view)
        {
            view._icon.IsVisible = view.FontImage != FontImageEnum.None;
        }
    }
}
