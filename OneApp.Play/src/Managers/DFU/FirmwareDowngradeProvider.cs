/*
 * Builds fixed descriptions of one firmware image for the product named A1, in two shapes: a
 * portable update record and a product entry holding a single OTA update. Both carry the same
 * identifier, MD5 and URL, and the version appears as a Version object in one and as the string
 * "5.2.6" in the other, so a change must be made in both methods to keep them consistent.
 */
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;
using System;
using OneApp.Core.Models.SoftwareUpdate;

namespace OneApp.Play.Managers.DFU;

public static class FirmwareDowngradeProvider
{
    internal static PortableProductFirmwareUpdateInformation GetDownGradeUpdateInformationForA1()
    {
        // HasUpdate is set to true unconditionally; nothing here compares this image with the
        // firmware the product currently runs.
        return new PortableProductFirmwareUpdateInformation
        {
            ReleaseNotes = "This will down grade the version.",
            HashMd5 = "d12a153665bcc85d085291452341848e",
            HasUpdate = true,
            Version = new Version(5, 2, 6),
            Url = "https://firmware.example/dfu/firmwares/ca18_v5.2.6_20170714pv.dfu",
            Identifier = "ca18_v5.2.6_20170714pv"
        };
    }

    internal static Product GetDownGradeProductForA1()
    {
        var ota = new OtaUpdate
        {
            HardwareVersions = [],
            Identifier = "ca18_v5.2.6_20170714pv",
            MaximumExistingVersion = string.Empty,
            MinimumExistingVersion = string.Empty,
            Md5 = "d12a153665bcc85d085291452341848e",
            ReleaseNotes = "Down grade for A1",
            Url = "https://firmware.example/dfu/firmwares/ca18_v5.2.6_20170714pv.dfu",
            Version = "5.2.6"
        };
        
        return new Product
        {
            Identifier = "ca18",
            Name = "A1",
            OtaUpdates = [ota] 
        };
    }
}
