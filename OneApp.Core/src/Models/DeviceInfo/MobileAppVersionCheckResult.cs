/*
 * Result of checking the app's version against the latest and minimum versions, including whether
 * an upgrade is due.
 */
using System;

namespace OneApp.Core.Models.DeviceInfo
{
    public class MobileAppVersionCheckResult
    {
        public bool ShouldUpgrade { get; set; }
        public string LatestVersion { get; set; }
        public DateTime? LatestVersionReleaseDate { get; set; }
        public string MinimumVersion { get; set; }

        /// <summary>
        /// Puts all four values on one line; a null release date prints as empty text.
        /// </summary>
        public override string ToString()
        {
            return $"LatestVersion: {LatestVersion}, LatestVersionReleaseDate: {LatestVersionReleaseDate}, MinimumVersion: {MinimumVersion}, ShouldUpgrade: {ShouldUpgrade}";
        }
    }
}
