namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventPowerState" notification.
/// </summary>
internal class WebSocketEventPowerState(MozartPowerStateEnum eventData) : INotification<MozartPowerStateEnum>
{
    public MozartPowerStateEnum EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaisePowerStateNotification(EventData);
}
