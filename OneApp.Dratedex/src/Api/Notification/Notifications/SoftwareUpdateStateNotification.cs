namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// The product's software update state or progress changed.
/// </summary>
public class SoftwareUpdateStateNotification : TypedNotification<SoftwareUpdateStateNotificationData>
{
    public SoftwareUpdateStateNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnSoftwareUpdateState(this);
    }
}
