/*
 * Read-only summary of a software update check: the installed version, the offered
 * SoftwareVersion, whether the update is automatic, and flags for a failed lookup, a pending
 * reboot and a content-platform mismatch. Only ZenithOnlyUpdateInProgress can change after
 * construction.
 */
using OneApp.Core.Models.Enums;
using System;
using System.Collections.Generic;

namespace OneApp.Core.Models.Product.Software
{
    public class FullSoftwareUpdateInfo
    {
        public FullSoftwareUpdateInfo(Version currentVersion, bool isAutomatic,
            SoftwareVersion newVersion, bool failedGettingSoftwareInfo = false, List<string> languageCodes = null, bool isPendingReboot = false,
            bool isContentPlatformIncompatible = false)
        {
            CurrentVersion = currentVersion;
            NewVersion = newVersion;
            IsAutomatic = isAutomatic;
            FailedGettingSoftwareInfo = failedGettingSoftwareInfo;
            // A null languageCodes argument becomes an empty list, so LanguageCodes is never null
            // and callers can enumerate it without a null check.
            LanguageCodes = languageCodes ?? new List<string>();
            IsPendingReboot = isPendingReboot;
            IsContentPlatformIncompatible = isContentPlatformIncompatible;
        }

        public Version CurrentVersion { get; }

        public SoftwareVersion NewVersion { get; }

        public bool IsAutomatic { get; }

        public List<string> LanguageCodes { get; }

        public bool FailedGettingSoftwareInfo { get; }

        public bool IsPendingReboot { get; } // Device is in SoftwareUpdate state already

        /// <summary>
        /// The available update is for another content platform than the product runs.
        /// </summary>
        public bool IsContentPlatformIncompatible { get; }

        public bool ZenithOnlyUpdateInProgress { get; set; }
    }
}
