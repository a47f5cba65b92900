namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// The input signal of the product changed.
/// </summary>
public class InputSignalNotification : TypedNotification<InputSignalNotificationData>
{
    public InputSignalNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnInputSignalStateChanged(this);
    }
}
