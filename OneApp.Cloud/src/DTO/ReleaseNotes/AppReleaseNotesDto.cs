namespace OneApp.Cloud.DTO.ReleaseNotes;

/// <summary>
/// The release notes of one app version (api/v1/mobileapp/release-notes), as Markdown.
/// </summary>
public class AppReleaseNotesDto
{
    public string OfficialVersion { get; set; }

    public string ReleaseDate { get; set; }

    public string ReleaseNotesMarkdown { get; set; }
}
