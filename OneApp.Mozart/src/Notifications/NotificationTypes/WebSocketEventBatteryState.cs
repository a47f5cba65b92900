namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventBatteryState" notification.
/// The older name of the battery event; carries the same payload as <see cref="WebSocketEventBattery"/>.
/// </summary>
internal class WebSocketEventBatteryState(MozartBatteryState eventData) : INotification<MozartBatteryState>
{
    public MozartBatteryState EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseBatteryChange(EventData);
}
