using System.Windows.Input;
using OneApp.Controls.Views.General;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Product;
using OneApp.Styles;

namespace OneApp.Views.Player;

/// <summary>
/// The multiroom icon of the player: black when the product can join others, grey when it cannot
/// and yellow while it plays in a multiroom group. A tap runs ClickCommand only when multiroom is
/// possible.
/// </summary>
public class PlayerMultiroomButton : ContentView
{
    public static readonly BindableProperty CanMultiroomProperty =
        BindableProperty.Create(nameof(CanMultiroom), typeof(bool), typeof(PlayerMultiroomButton), false, propertyChanged: OnStateChanged);

    public static readonly BindableProperty IsMultiroomProperty =
        BindableProperty.Create(nameof(IsMultiroom), typeof(bool), typeof(PlayerMultiroomButton), false, propertyChanged: OnStateChanged);

    public static readonly BindableProperty ProductInfoProperty =
        BindableProperty.Create(nameof(ProductInfo), typeof(ProductInfo), typeof(PlayerMultiroomButton));

    private readonly FontImageView _icon = new()
    {
        FontImage = FontImageEnum.Dranolor_multiroom,
        FontSize = 24,
        HorizontalOptions = LayoutOptions.Center,
        VerticalOptions = LayoutOptions.Center,
    };

    public PlayerMultiroomButton()
    {
        Padding = new Thickness(16, 8);
        Content = _icon;
        GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = new Command(() =>
            {
                if (CanMultiroom && ClickCommand?.CanExecute(null) == true)
                {
                    ClickCommand.Execute(null);
                }
            })
        });
        UpdateColor();
    }

    public bool CanMultiroom
    {
        get => (bool)GetValue(CanMultiroomProperty);
        set => SetValue(CanMultiroomProperty, value);
    }

    public bool IsMultiroom
    {
        get => (bool)GetValue(IsMultiroomProperty);
        set => SetValue(IsMultiroomProperty, value);
    }

    public ProductInfo ProductInfo
    {
        get => (ProductInfo)GetValue(ProductInfoProperty);
        set => SetValue(ProductInfoProperty, value);
    }

    public ICommand ClickCommand { get; set; }

    private static void OnStateChanged(BindableObject bindable, object oldValue, object newValue)
    {
        ((PlayerMultiroomButton)bindable).UpdateColor();
    }

    private void UpdateColor()
    {
        _icon.TextColor = IsMultiroom ? RalvinexColors.RalvinexYellow : CanMultiroom ? RalvinexColors.RalvinexBlack : RalvinexColors.MetaGrey;
    }
}
