namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// The play queue changed; the new revision tells whether a sync is needed.
/// </summary>
public class PlayQueueChangedNotification : TypedNotification<PlayQueueChangedNotificationData>
{
    public PlayQueueChangedNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnPlayQueueChanged(this);
    }
}
