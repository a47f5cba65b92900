/*
 * Reports ultra-wideband as unsupported on Android. IsUwbSupported is always false. Every other
 * member, including the constructor, only logs a warning, and then returns false or a completed
 * task.
 */
using OneApp.Logging;
using OneApp.Application.Interfaces.Uwb;
using OneApp.Core.Interfaces;

namespace OneApp.Managers;

public class UltraWideBandManager : IUltraWideBandManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("UltraWideBandManager");

    /// <summary>
    /// The warning is logged once on construction as well as on each call.
    /// </summary>
    public UltraWideBandManager()
    {
        LogNotImplemented();
    }

    public bool IsUwbSupported => false;

    public bool HasActiveSession(IProduct product)
    {
        LogNotImplemented();
        return false;
    }

    /// <summary>
    /// The products are not read, and the cancellation token is ignored.
    /// </summary>
    public Task ConnectToUwbProductsAsync(IEnumerable<IProduct> products, CancellationToken cancellationToken)
    {
        LogNotImplemented();
        return Task.CompletedTask;
    }

    public Task DeleteActiveSessionsAsync(IProduct product, CancellationToken cancellationToken)
    {
        LogNotImplemented();
        return Task.CompletedTask;
    }

    public Task DeleteActiveSessionsAsync(IEnumerable<IProduct> products, CancellationToken cancellationToken)
    {
        LogNotImplemented();
        return Task.CompletedTask;
    }

    public Task DeleteAllSessionsAsync(CancellationToken cancellationToken)
    {
        LogNotImplemented();
        return Task.CompletedTask;
    }

    private void LogNotImplemented()
    {
        _logger.Warn("Ultra Wide Band is not implemented for Android");
    }
}
