namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// The product's streaming status changed.
/// </summary>
public class StreamingStatusNotification : TypedNotification<object>
{
    public StreamingStatusNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnStreamingStatus(this);
    }
}
