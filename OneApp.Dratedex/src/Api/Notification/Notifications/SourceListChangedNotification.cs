namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// The product's list of sources changed.
/// </summary>
public class SourceListChangedNotification : TypedNotification<object>
{
    public SourceListChangedNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnSourceListChanged(this);
    }
}
