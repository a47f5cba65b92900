namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventStandPosition" notification.
/// </summary>
internal class WebSocketEventStandPosition(MozartStandPosition eventData) : INotification<MozartStandPosition>
{
    public MozartStandPosition EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseStandPositionChanged(EventData);
}
