using OneApp.Core.Models.SoftwareUpdate;
using OneApp.SharedPlatforms.Interfaces.Software;
using System;

namespace OneApp.SharedPortableAudio.Models.SoftwareUpdate;

/// <summary> Portable software update information. </summary>
public class PortableProductFirmwareUpdateInformation : IPortableProductFirmwareUpdateInformation
{
    /// <summary> Determines if an update is available or not. </summary>
    public bool HasUpdate { get; set; }
    /// <summary> Portable update version. </summary>
    public Version Version { get; set; }
    /// <summary> Release notes. </summary>
    public string ReleaseNotes { get; set; }
    /// <summary> Whether the update is a forced update or not. </summary>
    public bool Force { get; set; }
    /// <summary> Update type. </summary>
    public string Type { get; set; } = string.Empty; // We are defaulting on this so, it doesn't get deserialized as null.
    /// <summary> Update identifier. </summary>
    public string Identifier { get; set; }
    /// <summary> Update url download. </summary>
    public string Url { get; set; }
    /// <summary> Patch md5 signature. </summary>
    public string HashMd5 { get; set; }
    /// <summary> Update name. </summary>
    public string Name { get; set; }
    /// <summary> Update custom parameters. </summary>
    public CustomParameters CustomParameters { get; set; }
}
