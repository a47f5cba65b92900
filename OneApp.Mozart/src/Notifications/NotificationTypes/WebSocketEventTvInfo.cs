namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventTvInfo" notification.
/// </summary>
internal class WebSocketEventTvInfo(MozartTvInfoEventData eventData) : INotification<MozartTvInfoEventData>
{
    public MozartTvInfoEventData EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseTvInfoChanged(EventData);
}
