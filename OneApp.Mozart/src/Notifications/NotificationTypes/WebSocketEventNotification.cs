namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventNotification" notification.
/// </summary>
internal class WebSocketEventNotification(MozartWebsocketNotificationTag eventData) : INotification<MozartWebsocketNotificationTag>
{
    public MozartWebsocketNotificationTag EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseNotification(EventData.Value);
}
