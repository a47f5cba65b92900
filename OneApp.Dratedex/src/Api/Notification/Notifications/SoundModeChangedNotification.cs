namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// The active sound mode changed.
/// </summary>
public class SoundModeChangedNotification : TypedNotification<SoundModeChangedNotificationData>
{
    public SoundModeChangedNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnSoundModeChanged(this);
    }
}
