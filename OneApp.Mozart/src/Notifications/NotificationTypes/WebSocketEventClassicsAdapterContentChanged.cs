namespace OneApp.Mozart.Notifications.NotificationTypes;

/// <summary>
/// The product's "WebSocketEventClassicsAdapterContentChanged" notification.
/// </summary>
internal class WebSocketEventClassicsAdapterContentChanged(MozartContentItem eventData) : INotification<MozartContentItem>
{
    public MozartContentItem EventData { get; } = eventData;

    public void Raise(IMozartNotificationEventRaiser raiser) => raiser.RaiseClassicsAdapterContentChanged(EventData);
}
