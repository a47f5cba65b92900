namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// The state of a room compensation run changed.
/// </summary>
public class RoomCompensationNotification : TypedNotification<RoomCompensationNotificationData>
{
    public RoomCompensationNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnRoomCompensationStateChanged(this);
    }
}
