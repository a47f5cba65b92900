using OneApp.Controls.Styles;

namespace OneApp.Styles;

/// <summary>
/// Shapes shared by the app's own controls.
/// </summary>
public static class OneAppControlStyles
{
    /// <summary>
    /// A list item drawn as a button takes the controls' common corner radius.
    /// </summary>
    public static double CornerRadiusListItemButton => SharedDimens.ControlCornerRadius;
}
