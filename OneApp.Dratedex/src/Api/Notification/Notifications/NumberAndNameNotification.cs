namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// Now playing from a numbered source (e.g. a TV channel): its number and name.
/// </summary>
public class NumberAndNameNotification : TypedNotification<NumberAndNameNotificationData>
{
    public NumberAndNameNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnNumberAndName(this);
    }
}
