namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventSpeakerLinkStatusChanged" notification.
/// </summary>
internal class WebSocketEventSpeakerLinkStatusChanged(MozartSpeakerLinkStatus eventData) : INotification<MozartSpeakerLinkStatus>
{
    public MozartSpeakerLinkStatus EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseSpeakerLinkStatusChanged(EventData);
}
