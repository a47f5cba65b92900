namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventPucInstallRemoteIdStatus" notification.
/// </summary>
internal class WebSocketEventPucInstallRemoteIdStatus(MozartInstallRecordIdState eventData) : INotification<MozartInstallRecordIdState>
{
    public MozartInstallRecordIdState EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaisePUCInstallRecordIdStateNotification(EventData);
}
