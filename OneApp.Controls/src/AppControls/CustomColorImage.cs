using OneApp.Controls.Views.Custom;

namespace OneApp.Controls.AppControls;

/// <summary>
/// CustomImage whose picture is drawn in its TintColor (the platform handler tints the image).
/// </summary>
public class CustomColorImage : CustomImage
{
}
