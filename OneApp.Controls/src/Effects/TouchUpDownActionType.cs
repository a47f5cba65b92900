namespace OneApp.Controls.Effects;

/// <summary>
/// Finger down or up, as the platform's TouchUpDownEffect reports it. Pressed and Released are the
/// names some views read the same two values under.
/// </summary>
public enum TouchUpDownActionType
{
    Down,
    Up,
    Pressed = Down,
    Released = Up
}
