/*
 * Release notes with their version, where Created is text rather than a DateTime.
 */
namespace OneApp.Cloud.DTO.SoftwareUpdate;

internal class SoftwareUpdateReleaseNotesDto
{
    public string OfficialVersion { get; set; }
    public string ReleaseNotes { get; set; }
    public string Created { get; set; }
}
