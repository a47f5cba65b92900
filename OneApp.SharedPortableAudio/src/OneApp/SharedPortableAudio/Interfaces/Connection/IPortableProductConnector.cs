using OneApp.Core.Models.Networking;
using OneApp.SharedPlatforms.Interfaces.Ble;

namespace OneApp.SharedPortableAudio.Interfaces.Connection;

/// <summary>
/// Base connector that exposes the connection attempt as an observable stream of success flags.
/// </summary>
public interface IPortableProductConnector : IObservableProductConnector
{
    IBleProduct ConnectedBleProduct { get; }

    /// <summary>
    /// The token is passed with in, so it is read-only inside the call.
    /// </summary>
    IObservable<bool> ConnectToBleProduct(IBleProduct bleProduct, in CancellationToken token = default);
}
