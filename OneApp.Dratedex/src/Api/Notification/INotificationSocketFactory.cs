/*
 * Declares one method returning a TcpClient for notification traffic.
 */
using System.Net.Sockets;

namespace OneApp.Dratedex.Api.Notification;

public interface INotificationSocketFactory
{
    TcpClient CreateNotificationSocket();
}
