namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// The product's volume (speaker and headphone level, mute and range) changed.
/// </summary>
public class VolumeNotification : TypedNotification<VolumeNotificationData>
{
    public VolumeNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnVolume(this);
    }
}
