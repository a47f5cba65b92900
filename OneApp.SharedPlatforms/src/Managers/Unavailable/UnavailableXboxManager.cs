/*
 * Stands in for Xbox control on products without it: IsXboxSupported is false, and every operation
 * hands a fixed status or false to DebugTask.ShouldNotBeCalledAsync. No state is kept, so each
 * call answers the same way.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Xbox;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableXboxManager : IProductXboxManager
{
    public UnavailableXboxManager()
    {
        // Raised before any handler could be attached.
        XboxStatusChanged?.Invoke(this,
            new XboxStatus(XboxConnectStatus.Disconnected, XboxPairStatus.Unpaired));
    }

    /// <summary>
    /// Nothing raises it after construction, so subscribers never hear a status.
    /// </summary>
    public event EventHandler<XboxStatus>? XboxStatusChanged;

    /// <summary>
    /// The property reports Failed, while GetXboxStatusAsync reports Disconnected and Unpaired.
    /// </summary>
    public XboxStatus XboxStatus => new XboxStatus(XboxConnectStatus.Failed, XboxPairStatus.Failed);

    public bool IsXboxSupported => false;

    public Task<XboxStatus> GetXboxStatusAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new XboxStatus(XboxConnectStatus.Disconnected, XboxPairStatus.Unpaired));
    }

    /// <summary>
    /// False is the fallback, meaning no connection was started.
    /// </summary>
    public Task<bool> StartXboxConnectionAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> StartXboxDisconnectionAsync()
    {
        return  DebugTask.ShouldNotBeCalledAsync(false);
    }

    /// <summary>
    /// False is the fallback, meaning no pairing was started.
    /// </summary>
    public Task<bool> StartXboxPairingAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
