/*
 * Manages ultra-wideband sessions with products. It reports whether the device supports UWB and
 * whether a product has an active session, connects to a set of products, and deletes sessions for
 * one product, several products or all of them. Every async call accepts an optional cancellation
 * token.
 */
using OneApp.Core.Interfaces;

namespace OneApp.Application.Interfaces.Uwb;

public interface IUltraWideBandManager
{
    bool IsUwbSupported { get; }
    bool HasActiveSession(IProduct product);

    Task ConnectToUwbProductsAsync(IEnumerable<IProduct> products, CancellationToken cancellationToken = default);

    Task DeleteActiveSessionsAsync(IProduct product, CancellationToken cancellationToken = default);

    Task DeleteActiveSessionsAsync(IEnumerable<IProduct> products, CancellationToken cancellationToken = default);

    Task DeleteAllSessionsAsync(CancellationToken cancellationToken = default);
}
