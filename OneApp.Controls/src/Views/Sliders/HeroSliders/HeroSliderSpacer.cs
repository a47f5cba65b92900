/*
 * A fixed, 11-wide empty view that pads the outer columns of the slider grid.
 */
namespace OneApp.Controls.Views.Sliders.HeroSliders;

public class HeroSliderSpacer : ContentView
{
    public HeroSliderSpacer()
    {
        WidthRequest = 11;
    }
}
