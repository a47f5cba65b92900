/*
 * Default and Long alias 3500 and 15000 ms, so Extended becomes 15001.
 */
namespace OneApp.Core.Models.Messaging
{
    public enum NotificationDuration
    {
        ThreeNHalfSecondsInMs = 3500,
        FifteenSecondsInMs = 15000,
        Default = ThreeNHalfSecondsInMs,
        Long = FifteenSecondsInMs,
        Extended,
        Longer,
        Standard,
        Static
    }
}
