/*
 * Base for views placed beside the slider track, with a requested width of 76.
 */
namespace OneApp.Controls.Views.Sliders.HeroSliders.Sides;

public class HeroSliderSideView : ContentView
{
    public HeroSliderSideView()
    {
        WidthRequest = 76;
    }
}
