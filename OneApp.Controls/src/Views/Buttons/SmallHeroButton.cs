/*
 * A compact HeroButton that is 32 tall, with font size 13 and horizontal padding 24, centered
 * without expanding.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace OneApp.Controls.Views.Buttons;

public class SmallHeroButton : HeroButton
{
    public SmallHeroButton()
    {
        HorizontalOptions = LayoutOptions.Center;
        FontSize = 13;
        HeightRequest = 32;
        Padding = new Thickness(24, 0);
    }
}
