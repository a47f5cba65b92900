namespace OneApp.Core.Models.Product.Wisa;

/// <summary>
/// Wisa status.
/// </summary>
public class WisaStatus(string firmwareVersion, string localMacAddress, WisaState wisaState)
{
    /// <summary>
    /// Firmware version.
    /// </summary>
    public string FirmwareVersion { get; } = firmwareVersion;

    /// <summary>
    /// Local Mac Address.
    /// </summary>
    public string LocalMacAddress { get; } = localMacAddress;

    /// <summary>
    /// Wisa state.
    /// </summary>
    public WisaState WisaState { get; } = wisaState;
}
