namespace OneApp.Dratedex.Api.Notification.Notifications.RemoteControls;

/// <summary>
/// A remote control was paired, renamed, connected or disconnected, or deleted.
/// </summary>
public class RemoteControlNotification : TypedNotification<RemoteControlNotificationData>
{
    public RemoteControlNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnRemoteControlStateChanged(this);
    }
}
