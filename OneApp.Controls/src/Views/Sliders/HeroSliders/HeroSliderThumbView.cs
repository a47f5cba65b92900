/*
 * The base slider thumb: 48 by 48, left-aligned and vertically centred. ThumbCenterX is half its
 * laid-out width, which is 24 once it has been sized.
 */
namespace OneApp.Controls.Views.Sliders.HeroSliders;

public class HeroSliderThumbView : ContentView
{
    public HeroSliderThumbView()
    {
        HeightRequest = 48;
        WidthRequest = 48;
        VerticalOptions = LayoutOptions.Center;
        HorizontalOptions = LayoutOptions.Start;
    }

    public double ThumbCenterX => Width * 0.5;
}
