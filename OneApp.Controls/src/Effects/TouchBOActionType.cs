namespace OneApp.Controls.Effects;

/// <summary>
/// Kind of touch the platform's TouchBOEffect reports. The platform raises Released at the end of
/// a touch; Ended is the name some views read it under, so both stand for the same value.
/// </summary>
public enum TouchBOActionType
{
    Entered,
    Pressed,
    Moved,
    Released,
    Exited,
    Cancelled,
    Ended = Released
}
