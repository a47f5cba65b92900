using OneApp.Controls.Styles;

namespace OneApp.Views.Player;

/// <summary>
/// Spacing around the player's control bars.
/// </summary>
internal static class Borders
{
    /// <summary>
    /// Side margin of a control bar, in line with the player's other content.
    /// </summary>
    public static Thickness ControlsMargin => new(SharedDimens.Spacing16, 0);
}
