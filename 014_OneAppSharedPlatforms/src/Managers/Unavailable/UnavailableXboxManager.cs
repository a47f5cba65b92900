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
            new XboxStatus(XboxConnectStatus.Unsupported, XboxPairStatus.Unsupported));
    }

    public event EventHandler<XboxStatus>? XboxStatusChanged;

    /// <summary>
    /// The property reports Invalid, while GetXboxStatusAsync reports Unsupported.
    /// </summary>
    public XboxStatus XboxStatus => new XboxStatus(XboxConnectStatus.Invalid, XboxPairStatus.Invalid);

    public bool IsXboxSupported => false;

    public Task<XboxStatus> GetXboxStatusAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new XboxStatus(XboxConnectStatus.Unsupported, XboxPairStatus.Unsupported));
    }

    public Task<bool> StartXboxConnectionAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> StartXboxDisconnectionAsync()
    {
        return  DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> StartXboxPairingAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
