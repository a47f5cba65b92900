namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventActiveSpeakerGroup" notification.
/// </summary>
internal class WebSocketEventActiveSpeakerGroup(MozartSpeakerGroupOverview eventData) : INotification<MozartSpeakerGroupOverview>
{
    public MozartSpeakerGroupOverview EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseSpeakerGroupChanged(EventData);
}
