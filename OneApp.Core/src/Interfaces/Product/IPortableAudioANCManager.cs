using OneApp.Core.Models.Audio;
using OneApp.Core.Models.Lazy;
using System;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Controls the ANC on the current PortableAudio product
/// </summary>
public interface IPortableAudioANCManager
{
    /// <summary>
    /// Event fired when ANC or TRANS is changed on the product
    /// </summary>
    event EventHandler AncTransparencyChanged;

    /// <summary>
    /// If ANC is currently active
    /// </summary>
    bool AncEnabled { get; }

    /// <summary>
    /// If Transparency Mode is currently active
    /// </summary>
    bool TransparencyModeEnabled { get; }

    /// <summary>
    /// If ANC can be turned off according to Ralgis requirements
    /// </summary>
    bool CanDisableAnc { get; }

    /// <summary>
    /// Last result for SetAudioControl
    /// </summary>
    LazyResultBlock<AudioControl> AudioControlResult { get; }

    /// <summary>
    /// Last result for ProximitySensors
    /// </summary>
    LazyResultBlock<bool> ProximitySensorsEnabled { get; }

    /// <summary>
    /// Sets ANC state on or off
    /// </summary>
    /// <param name="isEnabled">true to enable ANC, otherwise false</param>
    Task SetAncEnabledAsync(bool isEnabled);

    /// <summary>
    /// Sets Transparency mode with a transparency mode enum
    /// </summary>
    /// <param name="mode">Transparency mode enum to set on product</param>
    Task SetTransparencyModeAsync(TransparencyMode mode);

    /// <summary>
    /// Sets Transparency mode with a bool (On or Off)
    /// </summary>
    /// <param name="isEnabled">true to set Transparency mode on product, otherwise false</param>
    Task SetTransparencyModeAsync(bool isEnabled);

    /// <summary>
    /// Sets proximity sensors state on or off
    /// </summary>
    /// <param name="isEnabled">true to enable proximity sensors, otherwise false</param>
    Task SetProximitySensorsEnabledAsync(bool isEnabled);
}
