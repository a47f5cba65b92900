namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// The product's active source changed.
/// </summary>
public class SourceChangedNotification : TypedNotification<SourceChangedNotificationData>
{
    public SourceChangedNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnSourceChanged(this);
    }
}
