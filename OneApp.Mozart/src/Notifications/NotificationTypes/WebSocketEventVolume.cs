namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventVolume" notification.
/// </summary>
internal class WebSocketEventVolume(MozartVolumeState eventData) : INotification<MozartVolumeState>
{
    public MozartVolumeState EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseVolumeState(EventData);
}
