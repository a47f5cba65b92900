using OneApp.Utilities.Networking;

namespace OneApp.Dratedex.Api.Notification;

/// <summary>
/// The product's notification stream (long-poll): its events, its connection state, and starting
/// and stopping it.
/// </summary>
public interface IRalvinexNotifyClient : IRalvinexNotifyEvents, IProductNotificationConnection
{
}
