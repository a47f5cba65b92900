namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// A resource of the product changed.
/// </summary>
public class ResourceChangedNotification : TypedNotification<object>
{
    public ResourceChangedNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnResourceChanged(this);
    }
}
