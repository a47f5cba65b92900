namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// A net radio station is now playing.
/// </summary>
public class NowPlayingNetRadioNotification : TypedNotification<NowPlayingNetRadioNotificationData>
{
    public NowPlayingNetRadioNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnNowPlayingNetRadio(this);
    }
}
