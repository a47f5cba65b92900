using OneApp.Core.Models.Product.Software;

namespace OneApp.Application.SoftwareUpdate;

/// <summary>
/// What the software pages show for a product: the product's update info, the version text and
/// the release notes of the new software.
/// </summary>
public class AppProductSoftwareUpdateInfo
{
    public FullSoftwareUpdateInfo UpdateInfo { get; init; }

    /// <summary>
    /// The display text of the new version; empty when no new software is offered.
    /// </summary>
    public string NewVersionAsText { get; init; } = string.Empty;

    /// <summary>
    /// The new version's text when there is one, else the installed version's.
    /// </summary>
    public string DisplayVersionAsText { get; init; } = string.Empty;

    public string ReleaseNotes { get; init; }

    public bool HasEitherEarbudOrCaseSoftwareUpdate { get; init; }
}
