namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventPlaybackProgress" notification.
/// </summary>
internal class WebSocketEventPlaybackProgress(MozartPlaybackProgress eventData) : INotification<MozartPlaybackProgress>
{
    public MozartPlaybackProgress EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseProgress(EventData);
}
