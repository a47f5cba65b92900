namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// A listening preset of the product changed.
/// </summary>
public class ListeningPresetChangedNotification : TypedNotification<ListeningPresetChangedNotificationData>
{
    public ListeningPresetChangedNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnListeningPresetChanged(this);
    }
}
