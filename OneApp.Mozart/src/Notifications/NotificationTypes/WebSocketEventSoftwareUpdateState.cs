namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventSoftwareUpdateState" notification.
/// </summary>
internal class WebSocketEventSoftwareUpdateState(MozartSoftwareUpdateState eventData) : INotification<MozartSoftwareUpdateState>
{
    public MozartSoftwareUpdateState EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseSoftwareUpdateStateChange(EventData);
}
