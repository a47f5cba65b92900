namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// Playback ended: nothing is playing now.
/// </summary>
public class NowPlayingEndedNotification : TypedNotification<object>
{
    public NowPlayingEndedNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnNowPlayingEnded(this);
    }
}
