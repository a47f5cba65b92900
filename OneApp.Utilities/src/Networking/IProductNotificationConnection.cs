/*
 * A disposable connection that starts and stops listening and raises ConnectivityChanged events.
 */
namespace OneApp.Utilities.Networking;

public interface IProductNotificationConnection : IDisposable
{
	event EventHandler<NotificationConnectionEventArgs> ConnectivityChanged;

	bool IsStarted { get; }

	bool IsConnected { get; }

	void StartListening();

	void StopListening();
}
