namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventRoomCompensationCurrentMeasurementEvent" notification.
/// </summary>
internal class WebSocketEventRoomCompensationCurrentMeasurementEvent(MozartRoomCompensationCurrentMeasurement eventData) : INotification<MozartRoomCompensationCurrentMeasurement>
{
    public MozartRoomCompensationCurrentMeasurement EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseCurrentAdvancedRoomCompensationMeasurement(EventData);
}
