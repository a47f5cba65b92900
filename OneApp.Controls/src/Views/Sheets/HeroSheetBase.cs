/*
 * Base for hero-style sheets. It hides the bottom rounded background, gives the main background an
 * inset margin and uniformly rounded corners, and adds a centred grey title label unless a
 * subclass turns HeroSheetWithTitle off. On safe-area changes it lifts the background above the
 * bottom inset, except on iOS tablets.
 */
using OneApp.Styles;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using Shapes = Microsoft.Maui.Controls.Shapes;

namespace OneApp.Controls.Views.Sheets;

public abstract class HeroSheetBase : SwipeSheetBase
{
    public HeroSheetBase()
    {
        RoundedBottomCornerBackgroundView.IsVisible = false;
        RoundedCornerBackgroundView.Margin = new Thickness(16, 0, 16, 8);
        RoundedCornerBackgroundView.StrokeShape = new Shapes.RoundRectangle
        {
            CornerRadius = new CornerRadius(_cornerRadius)
        };

        ContentGrid.Padding = new Thickness(16, 16);

        // This virtual property is read inside the constructor, so an override runs before the
        // derived constructor body and must not depend on that class's fields.
        if (HeroSheetWithTitle)
        {
            TitleLabel = new H5Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(0, 2, 0, 18),
                TextColor = RalvinexColors.MetaGrey
            };

            // The title shares the base's pan gesture, so dragging the title acts like dragging
            // the sheet.
            TitleLabel.GestureRecognizers.Add(PanGesture);
        }
    }

    /// <summary>
    /// Share of the parent's height a sheet may take: the overlay keeps the top 20% of the screen
    /// free.
    /// </summary>
    public const double MaxHeightRatio = 0.8;

    protected virtual bool HeroSheetWithTitle => true;

    public override void ApplySafeAreaInsetsIfAny(Thickness safeAreaInsets)
    {
        base.ApplySafeAreaInsetsIfAny(safeAreaInsets);

        if (DeviceInfo.Platform == DevicePlatform.iOS &&
           DeviceInfo.Idiom == DeviceIdiom.Tablet)
            return;

        // The bottom margin adds the inset to the base 8; for example, an inset of 34 gives 42.
        RoundedCornerBackgroundView.Margin = new Thickness(16, 0, 16, safeAreaInsets.Bottom + 8);
    }

    public override void Closed(bool isCancelled)
    {
    }
}
