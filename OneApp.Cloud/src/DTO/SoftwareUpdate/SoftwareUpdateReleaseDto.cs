/*
 * A software release: Guid id, official version, name, release notes and release time.
 */
using System;

namespace OneApp.Cloud.DTO.SoftwareUpdate;

internal class SoftwareUpdateReleaseDto
{
    public Guid Id { get; set; }
    public string OfficialVersion { get; set; }
    public string Name { get; set; }
    public string ReleaseNotes { get; set; }
    public DateTime Released { get; set; }
}
