/*
 * Turns a message string into an INotification, or into null.
 */
using System.Text.Json;
using OneApp.Logging;
using OneApp.Mozart.Notifications.NotificationTypes;

namespace OneApp.Mozart.Notifications;
internal interface IMozartNotificationParser
{
    INotification? ParseNotificationMessage(string message);
}
