/*
 * Carries one baldwinToHostMsg instance to event handlers; it is set in the constructor and
 * exposed read-only.
 */
using System;

namespace OneApp.Syrotec.Ble.Protocol
{
    internal class BaldwinNotificationEventArgs : EventArgs
    {
        internal BaldwinNotificationEventArgs(baldwinToHostMsg notificationMessage)
        {
            NotificationMessage = notificationMessage;
        }

        internal baldwinToHostMsg NotificationMessage { get; }
    }
}
