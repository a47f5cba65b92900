/*
 * Registers for push notifications, reporting the outcome as a bool, and unregisters from them.
 */
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces;

public interface IPushNotificationClient
{
    Task<bool> RegisterForNotificationsAsync();
    Task UnregisterNotificationsAsync();
}
