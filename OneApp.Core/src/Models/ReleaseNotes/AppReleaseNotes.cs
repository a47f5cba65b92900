namespace OneApp.Core.Models.ReleaseNotes
{
    /// <summary>
    /// Release notes 
    /// </summary>
    public class AppReleaseNotes
    {
        /// <summary>
        /// The official version
        /// </summary>
        public string OfficialVersion { get; set; }

        /// <summary>
        /// The release date
        /// </summary>
        public string ReleaseDate { get; set; }

        /// <summary>
        /// The release notes as markdown
        /// </summary>
        public string ReleaseNotesMarkdown { get; set; }

    }
}
