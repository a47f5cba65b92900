/*
 * A compact SecondaryButton with no padding and font size 13, centered. Its height comes from
 * SharedDimens.Spacing28 rather than a fixed 32.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Styles;

namespace OneApp.Controls.Views.Buttons;

public class SmallMediaSecondaryButton : SecondaryButton
{
    public SmallMediaSecondaryButton()
    {
        Padding = 0;
        HorizontalOptions = LayoutOptions.Center;
        FontSize = 13;
        HeightRequest = SharedDimens.Spacing28;
    }
}
