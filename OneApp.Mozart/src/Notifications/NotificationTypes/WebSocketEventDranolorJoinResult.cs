namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventDranolorJoinResult" notification.
/// </summary>
internal class WebSocketEventDranolorJoinResult(MozartDranolorJoinResult eventData) : INotification<MozartDranolorJoinResult>
{
    public MozartDranolorJoinResult EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseDranolorJoinNotification(EventData);
}
