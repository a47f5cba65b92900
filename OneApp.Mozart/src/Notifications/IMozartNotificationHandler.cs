using OneApp.Utilities.Networking;

namespace OneApp.Mozart.Notifications;

/// <summary>
/// The product's notification connection (WebSocket) together with the events it raises.
/// </summary>
internal interface IMozartNotificationHandler : IMozartNotificationEvents, IProductNotificationConnection
{
}
