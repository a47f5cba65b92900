namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// The product asks for (or no longer needs) text input.
/// </summary>
public class KeyboardNotification : TypedNotification<object>
{
    public KeyboardNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnKeyboard(this);
    }
}
