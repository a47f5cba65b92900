namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventBattery" notification.
/// </summary>
internal class WebSocketEventBattery(MozartBatteryState eventData) : INotification<MozartBatteryState>
{
    public MozartBatteryState EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseBatteryChange(EventData);
}
