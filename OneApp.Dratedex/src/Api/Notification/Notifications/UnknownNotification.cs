namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// A notification of a type the app does not handle; its data is kept as parsed JSON.
/// </summary>
public class UnknownNotification : TypedNotification<object>
{
    public UnknownNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnUnknown(this);
    }
}
