using OneApp.Dratedex.Api.Notification;
using OneApp.Utilities.Networking;

namespace OneApp.Tests.Dratedex;

/// <summary>
/// A notification stream that never connects: the product's notifications are the tests' to raise.
/// </summary>
internal sealed class FakeNotifyClient : NotificationEvents, IRalvinexNotifyClient
{
    public event EventHandler<NotificationConnectionEventArgs> ConnectivityChanged { add { } remove { } }

    public bool IsStarted => false;

    public bool IsConnected => false;

    public void StartListening()
    {
    }

    public void StopListening()
    {
    }

    public void Dispose()
    {
    }
}
