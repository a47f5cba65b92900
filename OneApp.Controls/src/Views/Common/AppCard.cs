using System.Windows.Input;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Common;
using OneApp.Styles;

namespace OneApp.Controls.Views.Common;

/// <summary>
/// Tappable card with a product picture (AssetName) and a title (Text). A tap runs
/// CardTappedCommand with CommandParameter; GradientType None gives a plain background, any other
/// value a top-to-bottom gradient.
/// </summary>
public class AppCard : ContentView
{
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(AppCard), null);

    public static readonly BindableProperty AssetNameProperty =
        BindableProperty.Create(nameof(AssetName), typeof(string), typeof(AppCard), null);

    public static readonly BindableProperty CardTappedCommandProperty =
        BindableProperty.Create(nameof(CardTappedCommand), typeof(ICommand), typeof(AppCard), null);

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(AppCard), null);

    public static readonly BindableProperty GradientTypeProperty =
        BindableProperty.Create(nameof(GradientType), typeof(GradientType), typeof(AppCard), GradientType.None, propertyChanged: OnGradientTypeChanged);

    private readonly Border _border;

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public string AssetName
    {
        get => (string)GetValue(AssetNameProperty);
        set => SetValue(AssetNameProperty, value);
    }

    public ICommand CardTappedCommand
    {
        get => (ICommand)GetValue(CardTappedCommandProperty);
        set => SetValue(CardTappedCommandProperty, value);
    }

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    public GradientType GradientType
    {
        get => (GradientType)GetValue(GradientTypeProperty);
        set => SetValue(GradientTypeProperty, value);
    }

    public AppCard()
    {
        var image = new CustomImage
        {
            Aspect = Aspect.AspectFit,
            HeightRequest = 80,
            WidthRequest = 80,
        };
        image.SetBinding(CustomImage.AssetNameProperty, new Binding(nameof(AssetName), source: this));

        var label = new H4Label
        {
            TextColor = RalvinexColors.White,
            VerticalOptions = LayoutOptions.Center,
        };
        label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));

        var grid = new Grid
        {
            ColumnSpacing = 16,
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Star },
            },
        };
        grid.Add(image, 0, 0);
        grid.Add(label, 1, 0);

        _border = new Border
        {
            StrokeThickness = 0,
            StrokeShape = new RoundRectangle { CornerRadius = 8 },
            Padding = new Thickness(16),
            Margin = new Thickness(0, 0, 0, 8),
            Content = grid,
        };
        Content = _border;
        ApplyGradient();

        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(CardTappedCommand), source: this));
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(CommandParameter), source: this));
        GestureRecognizers.Add(tap);
    }

    private static void OnGradientTypeChanged(BindableObject bindable, object oldValue, object newValue)
    {
        ((AppCard)bindable).ApplyGradient();
    }

    private void ApplyGradient()
    {
        _border.Background = GradientType == GradientType.None
            ? new SolidColorBrush(RalvinexColors.SelectedBlack)
            : new LinearGradientBrush(new GradientStopCollection
            {
                new GradientStop(RalvinexColors.SelectedBlack, 0),
                new GradientStop(RalvinexColors.RalvinexBlack, 1),
            }, new Point(0, 0), new Point(0, 1));
    }
}
