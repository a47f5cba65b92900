namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// The product's system information changed.
/// </summary>
public class SystemProductChangedNotification : TypedNotification<object>
{
    public SystemProductChangedNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnSystemProductChanged(this);
    }
}
