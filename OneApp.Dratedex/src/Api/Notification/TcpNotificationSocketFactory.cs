/*
 * Creates a new, unconnected TcpClient for each notification socket request.
 */
using System.Net.Sockets;

namespace OneApp.Dratedex.Api.Notification
{
    public class TcpNotificationSocketFactory : INotificationSocketFactory
    {
        public TcpClient CreateNotificationSocket() => new TcpClient();
    }
}
