/*
 * Translates the portable audio layer's software update states into the shared common update
 * states, so code working with the common enum can follow a portable product's background update.
 * It is a single extension method with no state, and matching is by enum member name rather than
 * numeric value.
 */
using OneApp.Core.Models.Product.Software;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;

namespace OneApp.Syrotec.Managers.SoftwareUpdate;

/// <summary>
/// FileReady and any value not listed in the switch both map to Idle, and ApplyingFile is reported
/// as Completed, so callers cannot tell those portable states apart after mapping.
/// </summary>
public static class BackgroundUpdateExtensions
{
    /// <summary>
    /// Maps a PortableSoftwareUpdateStatesEnum to the common SoftwareUpdateStatesEnum.
    /// Uses a switch statement to avoid issues with differing enum numeric values.
    /// </summary>
    /// <param name="state">The portable update state to map</param>
    /// <returns>The corresponding common update state</returns>
    public static CommonSoftwareUpdateStatesEnum MapSoftwareUpdateStateToCommon(this PortableSoftwareUpdateStatesEnum state) =>
        state switch
        {
            PortableSoftwareUpdateStatesEnum.PreparingFileRight => CommonSoftwareUpdateStatesEnum.PreparingRight,
            PortableSoftwareUpdateStatesEnum.PreparingFileLeft => CommonSoftwareUpdateStatesEnum.PreparingLeft,
            PortableSoftwareUpdateStatesEnum.TransferringRight => CommonSoftwareUpdateStatesEnum.TransferringRight,
            PortableSoftwareUpdateStatesEnum.TransferringLeft => CommonSoftwareUpdateStatesEnum.TransferringLeft,
            PortableSoftwareUpdateStatesEnum.AttachingRight => CommonSoftwareUpdateStatesEnum.AttachingRight,
            PortableSoftwareUpdateStatesEnum.NotStarted => CommonSoftwareUpdateStatesEnum.NotStarted,
            PortableSoftwareUpdateStatesEnum.FileReady => CommonSoftwareUpdateStatesEnum.Idle,
            PortableSoftwareUpdateStatesEnum.Completed => CommonSoftwareUpdateStatesEnum.Completed,
            PortableSoftwareUpdateStatesEnum.ApplyingFile => CommonSoftwareUpdateStatesEnum.Completed,
            PortableSoftwareUpdateStatesEnum.Reconnecting => CommonSoftwareUpdateStatesEnum.Reconnecting,
            _ => CommonSoftwareUpdateStatesEnum.Idle
        };
}
