using System;
using OneApp.Utilities.Networking;

namespace OneApp.Dratedex.Api.Notification;

/// <summary>
/// The product's notification stream (long-poll): its events, its connection state, and starting
/// and stopping it.
/// </summary>
public interface IRalvinexNotifyClient : IRalvinexNotifyEvents, IDisposable
{
    event EventHandler<NotificationConnectionEventArgs> ConnectivityChanged;

    bool IsConnected { get; }

    bool IsStarted { get; }

    void StartListening();

    void StopListening();
}
