/*
 * Supplies a tone-touch manager with no working features. Its methods return tasks from
 * DebugTask.ShouldNotBeCalledAsync built on false or on a null configuration, and nothing in the
 * class raises ToneTouchChanged.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableToneTouchManager : IProductToneTouchManager
{
    public event System.EventHandler<ToneTouchModel> ToneTouchChanged;

    /// <summary>
    /// The expression body creates a new LazyResultBlock on every read, so two reads never return
    /// the same instance.
    /// </summary>
    public LazyResultBlock<ToneTouchModel> ToneTouchModelResult => new();

    public Task<bool> ChangeToneTouchAsync(ToneTouchConfiguration config)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<ToneTouchConfiguration> GetToneTouchConfigurationAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<ToneTouchConfiguration>(null);
    }

    public Task<bool> SetConnectModeAsync(ConnectMode connectMode)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
