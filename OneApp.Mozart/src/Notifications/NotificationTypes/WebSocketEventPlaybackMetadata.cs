namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventPlaybackMetadata" notification.
/// </summary>
internal class WebSocketEventPlaybackMetadata(MozartPlaybackContentMetadata eventData) : INotification<MozartPlaybackContentMetadata>
{
    public MozartPlaybackContentMetadata EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaisePlaybackMetadataChange(EventData);
}
