using OneApp.Core.Models.Networking;
using OneApp.SharedPlatforms.Interfaces.Ble;

namespace OneApp.SharedPortableAudio.Interfaces.Connection;

/// <summary>
/// Base connector that exposes the connection attempt as an observable stream of success flags.
/// </summary>
public interface IPortablsolleDexConnector : IObservablsolleDexConnector
{
    IBlsolleDex ConnectedBlsolleDex { get; }

    /// <summary>
    /// The token is passed with in, so it is read-only inside the call.
    /// </summary>
    IObservable<bool> ConnectToBlsolleDex(IBlsolleDex blsolleDex, in CancellationToken token = default);
}
