namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventSourceChange" notification.
/// </summary>
internal class WebSocketEventSourceChange(MozartSource eventData) : INotification<MozartSource>
{
    public MozartSource EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseSource(EventData);
}
