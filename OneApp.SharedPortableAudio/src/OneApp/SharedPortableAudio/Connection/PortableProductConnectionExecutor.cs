using OneApp.Core.Interfaces;
using OneApp.Core.Models.Ble;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.Utilities.Extensions;
using Logger = OneApp.Logging;

namespace OneApp.SharedPortableAudio.Connection;

/// <summary>
/// IsConnected comes from the connection manager after the attempt, not from the attempt's own
/// result.
/// </summary>
public class PortableConnectionResult
{
    public PortableConnectionResult(bool isConnected, ConnectionResultsEnum connectionResult = ConnectionResultsEnum.Unknown)
    {
        IsConnected = isConnected;
        ConnectionResult = connectionResult;
    }

    public bool IsConnected { get; }
    public ConnectionResultsEnum ConnectionResult { get; }
}

public static class PortableProductConnectionExecutor
{
    private static readonly Logger.ILogger _logger =
        Logger.LoggerFactory.CreateLogger("PortableProductConnectionExecutor");

    // Using the new connection logic
    public static async Task<PortableConnectionResult> ConnectToProductAsync(
        IProduct? product,
        IBleProduct bleProduct,
        CancellationToken cancellationToken = default)
    {
        Unfinished.Maintenance.TODO("Consider including a retry logic for connecting to the a portable product.");

        // The connector with an awaitable result is checked first, because a manager may implement
        // both interfaces.
        if (product?.ConnectionManager is INewPortableProductConnector ppc)
        {
            var connectionResult = await ppc.ConnectAndWaitForResultAsync(bleProduct, cancellationToken);
            _logger.Info($"Connection result: {connectionResult.ToString()}");

            // The returned state is read again from the manager instead of being taken from
            // connectionResult.
            return new PortableConnectionResult(product.ConnectionManager.IsConnected, connectionResult);
        }

        if (product?.ConnectionManager is IPortableProductConnector oldConnector)
        {
            // The observable is awaited for up to 25 seconds, and its value is only logged.
            var connectionResult = await oldConnector
                .ConnectToBleProduct(bleProduct, cancellationToken)
                .WaitWithTimeoutAsync(x => x, PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds);
            _logger.Info($"Connection observable result: {connectionResult}");
            return new PortableConnectionResult(product.ConnectionManager.IsConnected);
        }

        // With no matching connector, or with a null product, this returns the current state
        // without trying to connect.
        return new PortableConnectionResult(product?.ConnectionManager?.IsConnected ?? false);
    }

    // Using the old connection logic (observable)
    public static async Task<bool> ConnectToDiscoveredProductIfAnyAsync(
        IProduct? product,
        CancellationToken cancellationToken = default)
    {
        if (product == null)
        {
            return false;
        }

        // Already connected products return at once, with no attempt made.
        if (product.ConnectionManager.IsConnected)
        {
            return true;
        }

        if (product.ConnectionManager is IPortableProductConnector ppc)
        {
            var connectionResult = await ppc
                .Connect(ref cancellationToken)
                .WaitWithTimeoutAsync(x => x, PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds);
            _logger.Info($"Connection observable result: {connectionResult}");
            return product.ConnectionManager.IsConnected;
        }

        // No connect attempt is made when the manager is not a portable connector.
        return product?.ConnectionManager?.IsConnected == true;
    }

    // Using the new connection logic
    public static async Task<bool> DisconnectProductAsync(IProduct? product,
        CancellationToken cancellationToken = default)
    {
        if (product?.ConnectionManager is INewPortableProductConnector ppc)
        {
            var disconnectionResult = await ppc.DisconnectAndWaitForResultAsync(cancellationToken);
            _logger.Info($"Disconnection result: {disconnectionResult.ToString()}");
            // Success means the manager reports disconnected, whatever the disconnect result was.
            return !product.ConnectionManager.IsConnected;
        }

        if (product?.ConnectionManager is IPortableProductConnector oldConnector)
        {
            var disconnectionResult = await oldConnector
                .Disconnect(ref cancellationToken)
                .WaitWithTimeoutAsync(x => x, PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds);
            _logger.Info($"Disconnection observable result: {disconnectionResult}");
            return !product.ConnectionManager.IsConnected;
        }

        // A null product or manager returns false, which is not a successful disconnect.
        return product?.ConnectionManager?.IsConnected == false;
    }
}
