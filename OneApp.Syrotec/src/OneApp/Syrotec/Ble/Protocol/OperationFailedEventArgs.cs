/*
 * Event arguments that hand the exception behind a failed operation to event handlers.
 */
using System;

namespace OneApp.Syrotec.Ble.Protocol
{
    internal class OperationFailedEventArgs : EventArgs
    {
        internal OperationFailedEventArgs(Exception exc)
        {
            Exception = exc;
        }

        internal Exception Exception { get; }
    }
}
