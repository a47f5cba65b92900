using Markdig;
using OneApp.Application.Interfaces.Services;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Managers;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Syrotec.Managers.Session;
using OneApp.Utilities.Helpers;

namespace OneApp.Application.SoftwareUpdate;

/// <summary>
/// Gathers what the software pages show for a product: the new software the product reports, the
/// case software offered for its installed case version, the version texts and the release notes
/// of the new software from the cloud.
/// </summary>
public class SoftwareUpdateInfoRetriever
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SoftwareUpdateInfoRetriever));

    private readonly IRepository _repository;

    public SoftwareUpdateInfoRetriever(IAppServices appServices, IRepository repository, ISessionManager sessionManager)
    {
        _repository = repository;
    }

    public async Task<AppProductSoftwareUpdateInfo> RetreiveProductSoftwareUpdateInfoAsync(IProduct product)
    {
        var updateInfo = await product.SoftwareUpdate.GetNewFullSoftwareUpdateInfoIfAnyAsync();
        var newVersion = updateInfo?.NewVersion?.Version;

        var hasCaseUpdate = false;
        var caseVersion = product.ProductInfo.CaseSoftwareVersion;
        if (!string.IsNullOrEmpty(caseVersion))
        {
            hasCaseUpdate = await product.SoftwareUpdate.GetAccessoriesSoftwareUpdateInfoAsync(caseVersion) is not null;
        }

        string releaseNotes = null;
        if (newVersion is not null)
        {
            try
            {
                var notes = await _repository.GetReleaseNotesForSpecificSoftwareReleaseAsync(product.ProductType.CloudId, newVersion.ToString());
                releaseNotes = string.IsNullOrEmpty(notes?.ReleaseNotes) ? notes?.ReleaseNotes : Markdown.ToHtml(notes.ReleaseNotes);
            }
            catch (Exception e)
            {
                _logger.Warn(e, $"Failed to get release notes for version {newVersion}");
            }
        }

        var newVersionAsText = newVersion is null ? string.Empty : GetVersionAsDisplayText(newVersion);
        return new AppProductSoftwareUpdateInfo
        {
            UpdateInfo = updateInfo,
            NewVersionAsText = newVersionAsText,
            DisplayVersionAsText = newVersion is null ? GetVersionAsDisplayText(product.ProductInfo.ProductSoftwareVersion()) : newVersionAsText,
            ReleaseNotes = releaseNotes,
            HasEitherEarbudOrCaseSoftwareUpdate = newVersion is not null || hasCaseUpdate,
        };
    }

    /// <summary>
    /// Internal and debug builds show all four parts of the version, the others three.
    /// </summary>
    public string GetVersionAsDisplayText(Version version)
    {
        if (version is null)
        {
            return string.Empty;
        }

        return string.Format(FeatureResources.SoftwareVersionReleaseNotesVersion,
            VersionHelper.ConvertVersionToString(version, StaticBuildTypeManager.IsInternalOrDebug ? 4 : 3));
    }
}
