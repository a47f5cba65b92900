namespace OneApp.Utilities.Networking;

/// <summary>
/// Event arguments for notification of connection/disconnections
/// </summary>
public class NotificationConnectionEventArgs : EventArgs
{
    /// <summary>
    /// Whether the device is connected or not
    /// </summary>
    public bool IsConnected { get; }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="isConnected">Whether the device is connected or not</param>
    public NotificationConnectionEventArgs(bool isConnected)
    {
        // Set only here, so the value is fixed for the lifetime of the event args.
        IsConnected = isConnected;
    }
}
