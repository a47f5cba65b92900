namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventButton" notification.
/// </summary>
internal class WebSocketEventButton(MozartButtonEvent eventData) : INotification<MozartButtonEvent>
{
    public MozartButtonEvent EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseButton(EventData);
}
