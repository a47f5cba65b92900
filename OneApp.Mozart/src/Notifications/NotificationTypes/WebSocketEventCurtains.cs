namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventCurtains" notification.
/// </summary>
internal class WebSocketEventCurtains(MozartProductCurtainStatus eventData) : INotification<MozartProductCurtainStatus>
{
    public MozartProductCurtainStatus EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseCurtainPositionChange(EventData);
}
