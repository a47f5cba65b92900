using OneApp.SharedPortableAudio.Interfaces;

namespace OneApp.Play.Interfaces;

/// <summary>
/// Manages proof of ownership, and the reconfiguration that follows, for a product.
/// </summary>
public interface IPlayProofOfOwnershipManager : IPortableProductManager, IDisposable
{
    /// <summary>
    /// Raised if the PoO was not performed successfully.
    /// </summary>
    event EventHandler FailedProofOfOwnership;

    /// <summary>
    /// The amount of seconds until a device is reconfigured by the PoO process.
    /// </summary>
    int ReconfiguringTimeoutInSec { get; }

    /// <summary>
    /// Returns true if the PoO process is supported by the product.
    /// </summary>
    bool IsSupported { get; }

    /// <summary>
    /// Performs the PoO if the device is not already configured.
    /// </summary>
    /// <param name="token">The cancellation token.</param>
    /// <returns>True if the PoO was performed, otherwise false.</returns>
    Task<bool> TryPerformProofOfOwnershipIfNeededAsync(CancellationToken token = default);

    /// <summary>
    /// Returns true if the product has PoO approved by the BGW.
    /// </summary>
    /// <returns></returns>
    Task<bool> ReadHasProofOfOwnershipAsync(CancellationToken token = default);

    /// <summary>
    /// Starts a job that changes the neighborhood to the current account's neighborhood.
    /// </summary>
    /// <returns></returns>
    Task<bool> StartReconfigurationAsync();
}
