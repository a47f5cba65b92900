namespace OneApp.Controls.Views.Buttons;

using OneApp.Styles;

public class HeroButton : ButtonBase
{
    /// <summary>
    /// Only the colors differ. Size, font and disabled opacity come from ButtonBase.
    /// </summary>
    public HeroButton()
    {
        BackgroundColor = RalvinexColors.RalvinexYellow;
        TextColor = RalvinexColors.RalvinexBlack;
    }
}
