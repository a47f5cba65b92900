namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// The product's system settings changed.
/// </summary>
public class SystemSettingsChangedNotification : TypedNotification<object>
{
    public SystemSettingsChangedNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnSystemSettingsChanged(this);
    }
}
