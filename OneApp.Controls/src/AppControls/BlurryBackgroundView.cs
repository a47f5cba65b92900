using OneApp.Styles;

namespace OneApp.Controls.AppControls;

/// <summary>
/// Frosted background of a page's top bar: the content that scrolls under it shows through
/// faintly. Dark or light, translucent or opaque.
/// </summary>
public class BlurryBackgroundView : ContentView
{
    public BlurryBackgroundView(bool isDarkMode, bool isOpaque)
    {
        IsDarkMode = isDarkMode;
        IsOpaque = isOpaque;
        InputTransparent = true;
        var color = isDarkMode ? RalvinexColors.RalvinexBlack : RalvinexColors.White;
        BackgroundColor = isOpaque ? color : color.WithAlpha(0.9f);
    }

    public bool IsDarkMode { get; }

    public bool IsOpaque { get; }
}
