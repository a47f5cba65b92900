namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventPlaybackState" notification.
/// </summary>
internal class WebSocketEventPlaybackState(MozartRenderingState eventData) : INotification<MozartRenderingState>
{
    public MozartRenderingState EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaisePlaybackState(EventData);
}
