/*
 * Stands in for the noise-cancelling manager of a product that has none. Every flag reads false,
 * the explicit event accepts and drops subscriptions, and each setter hands off to
 * DebugTask.ShouldNotBeCalledAsync instead of touching the device. No state is kept, so instances
 * can be created and disposed in any order.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.Lazy;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableANCManager : IPortableAudioANCManager
{
    /// <summary>
    /// The add and remove accessors are empty, so handlers are never stored and nothing subscribed
    /// here is ever raised.
    /// </summary>
    event EventHandler? IPortableAudioANCManager.AncTransparencyChanged
    {
        add { }
        remove { }
    }

    public Task<int> AncLevel { get; }
    public Task<int> TransparencyLevel { get; }
    public bool AncEnabled => false;
    public bool TransparencyModeEnabled => false;
    public bool CanDisableAnc => false;
    public LazyResultBlock<AudioControl> AudioControlResult { get; }
    public LazyResultBlock<bool> ProximitySensorsEnabled { get; }

    public Task SetAncEnabledAsync(bool isEnabled)
    {
        return DebugTask.ShouldNotBeCalledAsync();
    }

    public Task SetTransparencyModeAsync(TransparencyMode mode)
    {
        return DebugTask.ShouldNotBeCalledAsync();
    }

    public Task SetTransparencyModeAsync(bool isEnabled)
    {
        return DebugTask.ShouldNotBeCalledAsync();
    }

    public Task SetProximitySensorsEnabledAsync(bool isEnabled)
    {
        return DebugTask.ShouldNotBeCalledAsync();
    }

    public void Dispose()
    {
    }
}
