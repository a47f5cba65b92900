namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// Now playing from a legacy source: only its track number is known.
/// </summary>
public class NowPlayingLegacyNotification : TypedNotification<NowPlayingLegacyNotificationData>
{
    public NowPlayingLegacyNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnNowPlayingLegacy(this);
    }
}
