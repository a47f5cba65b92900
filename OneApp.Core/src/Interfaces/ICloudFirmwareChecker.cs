/*
 * Queries cloud firmware data for products and accessories: the update available from the current
 * version, a specific target version, and the release notes for a given version.
 */
using OneApp.Core.Models.SoftwareUpdate;
using System;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces;

public interface ICloudFirmwareChecker
{
    /// <summary>
    /// A product is identified by its type Guid and serial number; currentVersion is the version
    /// the device runs now, whereas targetVersion in the next method is the version being
    /// requested.
    /// </summary>
    Task<AvailableSoftwareUpdateInfo> CheckForAvailableSoftwareUpdateAsync(Guid productTypeId, string serialNumber, string currentVersion);
    Task<AvailableSoftwareUpdateInfo> CheckForSpecifiedSoftwareVersionAsync(Guid productTypeId, string serialNumber, string targetVersion);
    Task<AvailableAccessorySoftwareUpdateInfo> CheckForAvailableAccessorySoftwareUpdateAsync(Guid accessoryTypeId, string serialNumber, string version);
    Task<SoftwareUpdateReleaseNotes> GetReleaseNotesForSpecificSoftwareUpdateAsync(Guid productType, string version);
}
