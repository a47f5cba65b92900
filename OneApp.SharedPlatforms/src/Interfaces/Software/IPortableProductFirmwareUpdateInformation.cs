using OneApp.Core.Models.SoftwareUpdate;
using System;

namespace OneApp.SharedPlatforms.Interfaces.Software;

public interface IPortableProductFirmwareUpdateInformation
{
    bool HasUpdate { get; }
    Version Version { get; }
    string Url { get; }
    /// <summary>
    /// MD5 hash paired with Url, used to check the downloaded image.
    /// </summary>
    string HashMd5 { get; }
    /// <summary>
    /// Bluetooth OTA:Update identifier (combined or Pre Boot1 OTA)
    /// </summary>
    string Identifier { get; }
    string ReleaseNotes { get; }
    /// <summary>
    /// Force, Name and CustomParameters are settable, while the other members are read-only.
    /// </summary>
    bool Force { get; set; }
    string Name { get; set; }
    CustomParameters CustomParameters { get; set; }
}
