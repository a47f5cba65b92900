/*
 * A centred grey tick, 3 wide and 16 high, that marks one slider step. CenterX is half its
 * laid-out width and is added to the view's X to find the middle of the tick inside its parent.
 */
using OneApp.Styles;

namespace OneApp.Controls.Views.Sliders.HeroSliders.Steps;

public class HeroSliderStepIndicatorView : BoxView
{
    private const double IndicatorHeight = 16;
    private const double IndicatorWidth = 3;

    public HeroSliderStepIndicatorView()
    {
        BackgroundColor = RalvinexColors.SelectedGrey;
        HeightRequest = IndicatorHeight;
        WidthRequest = IndicatorWidth;
        VerticalOptions = LayoutOptions.Center;
        HorizontalOptions = LayoutOptions.Center;
    }

    public double CenterX => Width * 0.5;
}
