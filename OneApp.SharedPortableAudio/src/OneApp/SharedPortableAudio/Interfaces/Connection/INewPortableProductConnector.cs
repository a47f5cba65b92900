using OneApp.Core.Models.Ble;
using OneApp.Core.Models.Networking;
using OneApp.SharedPlatforms.Interfaces.Ble;

namespace OneApp.SharedPortableAudio.Interfaces.Connection;

/// <summary>
/// Connector that reports connect and disconnect results as enum values instead of only a boolean
/// stream.
/// </summary>
public interface INewPortableProductConnector : IPortableProductConnector, IObservableProductConnector
{
    IBleProduct ConnectedBleProduct { get; }

    ConnectionResultsEnum LatestConnectionResult { get; }

    bool IsExtendingDiscoverAndConnectionTimeout { get; }

    /// <summary>
    /// Applies to the next discover-and-connect attempt only, as the name says.
    /// </summary>
    void ExtendNextDiscoverAndConnectionTimeout();

    Task<DisconnectResultsEnum> DisconnectAndWaitForResultAsync(CancellationToken cancellationToken = default);

    Task<ConnectionResultsEnum> ConnectAndWaitForResultAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Connects to the given product instead of the one currently held.
    /// </summary>
    Task<ConnectionResultsEnum> ConnectAndWaitForResultAsync(IBleProduct bleProduct, CancellationToken cancellationToken = default);
}
