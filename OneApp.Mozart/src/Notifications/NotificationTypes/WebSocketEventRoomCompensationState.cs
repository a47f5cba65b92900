namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventRoomCompensationState" notification.
/// </summary>
internal class WebSocketEventRoomCompensationState(MozartRoomCompensationStateValue eventData) : INotification<MozartRoomCompensationStateValue>
{
    public MozartRoomCompensationStateValue EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseAdvancedRoomCompensationNotification(EventData);
}
