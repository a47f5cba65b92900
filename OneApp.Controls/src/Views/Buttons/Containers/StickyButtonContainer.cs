namespace OneApp.Controls.Views.Buttons.Containers;

/// <summary>
/// Button container that stays at the bottom of the screen above the scrolling content.
/// </summary>
public class StickyButtonContainer : BaseButtonContainer
{
    public StickyButtonContainer()
    {
        BackgroundColor = OneApp.Styles.RalvinexColors.White;
    }
}
