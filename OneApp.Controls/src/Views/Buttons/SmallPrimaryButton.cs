/*
 * A compact PrimaryButton that keeps its black and white colors, centered and 32 tall, with font
 * size 13 and horizontal padding 24.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using OneApp.Styles;

namespace OneApp.Controls.Views.Buttons;

public class SmallPrimaryButton : PrimaryButton
{
    public SmallPrimaryButton()
    {
        HorizontalOptions = LayoutOptions.Center;
        FontSize = 13;
        HeightRequest = 32;
        Padding = new Thickness(24, 0);
    }
}
