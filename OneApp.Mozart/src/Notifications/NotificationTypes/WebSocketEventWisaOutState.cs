namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventWisaOutState" notification.
/// </summary>
internal class WebSocketEventWisaOutState(MozartWisaOutState eventData) : INotification<MozartWisaOutState>
{
    public MozartWisaOutState EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseWisaEventNotification(EventData);
}
