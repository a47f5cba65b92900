/*
 * Summarises update availability reported by the product. HasUpdate depends only on whether the
 * new version string is non-empty, and manual mode depends on the update mode. The second
 * constructor accepts null at every level of its source and then gives an empty version with no
 * update.
 */
using OneApp.Dratedex.Api.Device.Profiles.SoftwareUpdate;

namespace OneApp.Dratedex.Managers.Software;

public class ProductSoftwareUpdateInfo
{
    public ProductSoftwareUpdateInfo(string newSoftwareVersion = "", bool manualMode = false)
    {
        NewSoftwareVersion = newSoftwareVersion;
        HasUpdate = !string.IsNullOrEmpty(newSoftwareVersion);
        IsInManualMode = manualMode;
    }

    public ProductSoftwareUpdateInfo(SoftwareUpdateInfo softwareUpdateInfo)
    {
        NewSoftwareVersion = softwareUpdateInfo?.State?.UpdateInfo?.Version ?? string.Empty;
        HasUpdate = !string.IsNullOrEmpty(NewSoftwareVersion);
        // A null mode at any level gives false.
        IsInManualMode = softwareUpdateInfo?.Mode?.Mode == Mode.Manual;
        ReleaseDescription = softwareUpdateInfo?.ReleaseDescription;
    }

    public bool HasUpdate { get; }
    public string NewSoftwareVersion { get; }
    public bool IsInManualMode { get; }
    public ReleaseDescription ReleaseDescription { get; }
}
