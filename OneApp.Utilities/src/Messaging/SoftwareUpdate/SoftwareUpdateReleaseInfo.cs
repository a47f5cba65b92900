/*
 * Prepares software update release details for display: a version label, notes converted from
 * Markdown to HTML, and a release time. The SoftwareUpdateRelease constructor copies its release
 * time, the notes constructor accepts null and stamps the current time, and the parameterless one
 * leaves everything empty.
 */
using OneApp.Core.Extensions;
using OneApp.Core.Managers;
using OneApp.Core.Models.SoftwareUpdate;
using OneApp.Strings;
using OneApp.Utilities.Helpers;
using Markdig;

namespace OneApp.Utilities.Messaging.SoftwareUpdate
{
    public class SoftwareUpdateReleaseInfo
    {
        private string _notes = string.Empty;
        public SoftwareUpdateReleaseInfo(SoftwareUpdateRelease release)
        {
            // Left empty without an official version; otherwise the matching FormatVersion
            // overload shortens it before it fills the localized label format.
            Version = release.OfficialVersion is not null ? FeatureResources.SoftwareVersionReleaseNotesVersion.SafeFormat(FormatVersion(release.OfficialVersion)) : string.Empty;
            Notes = Markdown.ToHtml(release.ReleaseNotes ?? string.Empty);
            Released = release.Released;
        }

        public SoftwareUpdateReleaseInfo()
        {
            Version = string.Empty;
            Notes = string.Empty;
        }

        public SoftwareUpdateReleaseInfo(SoftwareUpdateReleaseNotes release)
        {
            if (release?.OfficialVersion is not null)
            {
                Version = FeatureResources.SoftwareVersionReleaseNotesVersion.SafeFormat(FormatVersion(release.OfficialVersion));
            }
            else
            {
                Version = string.Empty;
            }

            if (release?.ReleaseNotes is not null)
            {
                Notes = Markdown.ToHtml(release.ReleaseNotes ?? string.Empty);
            }
            else
            {
                Notes = string.Empty;
            }

            // The notes carry no release time of their own, so the current time is used, which
            // also makes ShouldReleaseShowVersionNumber true.
            Released = DateTime.Now;
        }

        public string Version { get; }
        public string Notes
        {
            get => _notes;
            set => _notes = value;
        }

        public DateTime Released { get; }

        public string ReleasedAsReadableString
        {
            get
            {
                // Dates in the current year leave out the year, and the month name follows the
                // current culture.
                if (Released.Year == DateTime.Now.Year)
                {
                    return Released.ToString("dd MMMM");
                }

                return Released.ToString("dd MMMM yyyy");
            }
        }

        /// <summary>
        /// False when Released is the default DateTime, as the parameterless constructor leaves it.
        /// </summary>
        public bool ShouldReleaseShowVersionNumber => Released != new DateTime();

        private string FormatVersion(string version)
        {
            // Cuts at the last dot, so "2.3.1" becomes "2.3", and a string with no dot is returned
            // unchanged.
            var dotPosition = version.LastIndexOf(".");
            if (dotPosition != -1)
            {
                return version.Substring(0, dotPosition);
            }

            return version;
        }

        private string FormatVersion(Version version)
        {
            if (version is null)
            {
                return null;
            }

            // Internal and debug builds ask for four version components, other builds for three.
            if (StaticBuildTypeManager.IsInternalOrDebug)
            {
                return VersionHelper.ConvertVersionToString(version, 4);
            }

            return VersionHelper.ConvertVersionToString(version, 3);
        }
    }
}
