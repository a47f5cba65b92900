namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// The product is shutting down (for example to standby, or to reboot after an update).
/// </summary>
public class ShutdownNotification : TypedNotification<ShutdownNotificationData>
{
    public ShutdownNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnShutdown(this);
    }
}
