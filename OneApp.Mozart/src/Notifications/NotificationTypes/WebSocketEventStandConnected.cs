namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventStandConnected" notification.
/// </summary>
internal class WebSocketEventStandConnected(MozartStandConnected eventData) : INotification<MozartStandConnected>
{
    public MozartStandConnected EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseStandConnected(EventData);
}
