/*
 * Answers software-update queries for main products and accessories by forwarding each call
 * unchanged to the injected repository and returning its task directly. No result is cached,
 * awaited or transformed here, so exceptions and null results come from the repository as they
 * are. Callers need no particular call order.
 */
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.SoftwareUpdate;
using System;
using System.Threading.Tasks;

namespace OneApp.Application.Services;

public class CloudFirmwareChecker : ICloudFirmwareChecker
{
    private readonly IRepository _repository;

    public CloudFirmwareChecker(IRepository repository)
    {
        _repository = repository;
    }

    public Task<AvailableSoftwareUpdateInfo> CheckForAvailableSoftwareUpdateAsync(Guid productTypeId, string serialNumber, string currentVersion)
    {
        return _repository.CheckForAvailableSoftwareUpdateAsync(productTypeId, serialNumber, currentVersion);
    }

    public Task<AvailableSoftwareUpdateInfo> CheckForSpecifiedSoftwareVersionAsync(Guid productTypeId, string serialNumber, string targetVersion)
    {
        return _repository.CheckForSpecifiedSoftwareVersionAsync(productTypeId, serialNumber, targetVersion);
    }

    public Task<AvailableAccessorySoftwareUpdateInfo> CheckForAvailableAccessorySoftwareUpdateAsync(Guid accessoryTypeId, string serialNumber, string version)
    {
        return _repository.CheckForAvailableAccessorySoftwareUpdateAsync(accessoryTypeId, serialNumber, version);
    }

    /// <summary>
    /// The productType argument is passed as the repository's product-type id, and this method maps
    /// to the repository's release-notes method for a specific software release.
    /// </summary>
    public Task<SoftwareUpdateReleaseNotes> GetReleaseNotesForSpecificSoftwareUpdateAsync(Guid productType, string version)
    {
        return _repository.GetReleaseNotesForSpecificSoftwareReleaseAsync(productType, version);
    }
}
