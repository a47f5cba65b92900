namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventActiveListeningMode" notification.
/// </summary>
internal class WebSocketEventActiveListeningMode(MozartListeningMode eventData) : INotification<MozartListeningMode>
{
    public MozartListeningMode EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseListeningModeChanged(EventData);
}
