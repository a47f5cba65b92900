/*
 * A thumb drawn as a 32 by 32 black circle, made round by the corner radius of 16, with a soft
 * drop shadow, centred inside the 48 by 48 thumb area. SetEllipseColor changes only the fill; the
 * shadow stays black.
 */
using Microsoft.Maui.Controls.Shapes;
using OneApp.Styles;

namespace OneApp.Controls.Views.Sliders.HeroSliders.Thumbs;

public class HeroSliderEllipseThumbView : HeroSliderThumbView
{
    private readonly Border _ellipseView;

    public HeroSliderEllipseThumbView()
    {
        _ellipseView = new Border
        {
            BackgroundColor = RalvinexColors.RalvinexBlack,
            HeightRequest = 32,
            WidthRequest = 32,
            StrokeShape = new RoundRectangle { CornerRadius = 16 },
            Padding = 0,
            Shadow = new Shadow
            {
                Brush = RalvinexColors.RalvinexBlack,
                Radius = 4,
                Opacity = 0.5f,
                Offset = new Point(0, 2)
            },
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center
        };

        Content = _ellipseView;
    }

    public void SetEllipseColor(Color color)
    {
        _ellipseView.BackgroundColor = color;
    }
}
