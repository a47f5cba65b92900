namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// Playback progress of the item now playing: its state and position.
/// </summary>
public class ProgressInformationNotification : TypedNotification<ProgressInformationNotificationData>
{
    public ProgressInformationNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnProgressInformation(this);
    }
}
