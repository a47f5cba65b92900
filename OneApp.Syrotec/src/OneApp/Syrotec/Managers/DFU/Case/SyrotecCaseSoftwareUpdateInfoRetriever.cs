/*
 * Asks a cloud firmware checker whether an update exists for a charging case, and converts the
 * answer into a PortableProductFirmwareUpdateInformation marked as having an update. A missing
 * case, or a case without a serial or software version, gives null before any cloud call, and so
 * does an empty answer from the checker. A non-empty target version asks the checker for that
 * exact version. When StaticBuildTypeManager.IsLiveAnyWhere is true the target is ignored and the
 * checker looks for the next update from the case's installed version.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Managers;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;

namespace OneApp.Syrotec.Managers.DFU.Case;

public class SyrotecCaseSoftwareUpdateInfoRetriever
{
    /// <summary>
    /// The logger takes the name of SyrotecProductCaseSoftwareUpdateManager, so these entries
    /// appear under that name rather than this class.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecProductCaseSoftwareUpdateManager));

    private readonly ICloudFirmwareChecker _cloudFirmwareChecker;
    
    public SyrotecCaseSoftwareUpdateInfoRetriever(ICloudFirmwareChecker cloudFirmwareChecker)
    {
        _cloudFirmwareChecker = cloudFirmwareChecker;
    }
    
    public async Task<PortableProductFirmwareUpdateInformation?> GetSyrotecCaseSoftwareUpdateAsync(
        IRalvinexCaseBleProduct ralvinexCaseBleProduct,
        Guid productTypeId,
        string targetVersion = "")
    {
        _logger.Info("Checking for syrotec case software update with target version [targetVersion=" + targetVersion + "]");
        // this product is the case, no is the earbud.
        if (ralvinexCaseBleProduct == null || 
            string.IsNullOrEmpty(ralvinexCaseBleProduct.Serial) ||
            string.IsNullOrEmpty(ralvinexCaseBleProduct.SoftwareVersion))
        {
            _logger.Info("No RalvinexCaseBleProduct, there no update check can be performed");
            return null;
        }

        // Example: targetVersion "" gives false, so the check starts from the case's current
        // SoftwareVersion; a value such as "2.1.0" gives true unless IsLiveAnyWhere resets it on
        // the next lines.
        var isSpecificUpdateSpecified = !string.IsNullOrEmpty(targetVersion);
        if (StaticBuildTypeManager.IsLiveAnyWhere)
        {
            isSpecificUpdateSpecified = false;
        }

        var availableUpdate = default(Core.Models.SoftwareUpdate.AvailableSoftwareUpdateInfo?);
        if (!isSpecificUpdateSpecified)
        {
            availableUpdate = await _cloudFirmwareChecker.CheckForAvailableSoftwareUpdateAsync(
                productTypeId,
                ralvinexCaseBleProduct.Serial,
                ralvinexCaseBleProduct.SoftwareVersion);
        }
        else if (!string.IsNullOrEmpty(targetVersion))
        {
            // The serial still comes from the case, but the version sent is the requested target
            // instead of the installed one.
            availableUpdate = await _cloudFirmwareChecker.CheckForSpecifiedSoftwareVersionAsync(
                productTypeId,
                ralvinexCaseBleProduct.Serial,
                targetVersion);
        }
        else
        {
            _logger.Error("Failed to get specific case version - specific case software update is available, but empty");
        }

        // Null here covers both a checker that found nothing and the case where neither request
        // was made.
        if (availableUpdate == null)
        {
            _logger.Info("No available software; targetVersionIfAny=" + targetVersion);
            return null;
        }
            
        _logger.Info("Update available; version=" + availableUpdate.Version);
        // The Version constructor throws on text it cannot parse, so a null or malformed version
        // from the checker ends the call with an exception rather than a null result.
        return new PortableProductFirmwareUpdateInformation
        {
            Version = new Version(availableUpdate.Version ?? string.Empty),
            Name = availableUpdate.Name,
            HashMd5 = availableUpdate.Md5Hash,
            Url = availableUpdate.Uri,
            Identifier = availableUpdate.Id,
            HasUpdate = true,
            CustomParameters = availableUpdate.CustomParameters,
            Type = availableUpdate.Type,
        };
    }
}
