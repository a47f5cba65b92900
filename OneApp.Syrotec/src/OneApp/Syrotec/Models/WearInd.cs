using OneApp.Syrotec.Ble.Protocol;
namespace OneApp.Syrotec.Models;

/// <summary>
/// WearIndicator is nullable, so readers must treat null as a missing reading rather than as not
/// worn.
/// </summary>
public class WearInd
{
    /// <summary>
    /// The side that the wear indication is for.
    /// </summary>
    public SideT Side { get; set; }

    /// <summary>
    /// Wear indicator Left N :
    /// 0: not worn
    /// 1: worn
    /// 3: prepatory to wear
    /// </summary>
    public wearDetectStatust? WearIndicator { get; set; }
}
