/*
 * Captures an update's progress as a CommonSoftwareUpdateStatesEnum state, a percentage, remaining
 * seconds and developer detail. Two derived flags group the states: one says whether BLE scanning
 * should be turned back on, the other whether an update counts as running. Equality compares the
 * state and the two numbers but ignores DeveloperInfo. SoftwareVersion pairs a version with
 * description text.
 */
using OneApp.Core.Models.Enums;
using System;

namespace OneApp.Core.Models.Product.Software
{
    public class SoftwareUpdateProgress : IEquatable<SoftwareUpdateProgress>
    {
        /// <summary>
        /// Both numeric parameters default to -1. An explicitly passed null makes the .Value calls
        /// below throw InvalidOperationException.
        /// </summary>
        public SoftwareUpdateProgress(CommonSoftwareUpdateStatesEnum updateSoftwareUpdateState, double? updateProgressInPercentage = -1,
            int? remainingTimeInSec = -1, DeveloperSoftwareUpdateProgress developerInfo = null)
        {
            CurrentSoftwareUpdateState = updateSoftwareUpdateState;
            UpdateProgressInPercentage = updateProgressInPercentage.Value;
            RemainingTimeInSec = remainingTimeInSec.Value;
            // A null developerInfo is replaced with an empty record, so DeveloperInfo is never
            // null.
            DeveloperInfo = developerInfo ?? new DeveloperSoftwareUpdateProgress();
        }

        public CommonSoftwareUpdateStatesEnum CurrentSoftwareUpdateState { get; }

        public double UpdateProgressInPercentage { get; }

        public int RemainingTimeInSec { get; }

        public DeveloperSoftwareUpdateProgress DeveloperInfo { get; }

        /// <summary>
        /// OtaReady and Aborted are listed here and also in IsUpdateInProgress's false list. In
        /// those states scanning is re-enabled and no update is reported as running.
        /// </summary>
        public bool ShouldEnableBLEScanIfDisabled
        {
            get
            {
                switch (CurrentSoftwareUpdateState)
                {
                    case CommonSoftwareUpdateStatesEnum.DownloadFinished:
                    // The package is on the device, which reboots to install it and is found again by scanning.
                    case CommonSoftwareUpdateStatesEnum.InstallingDfu:
                    case CommonSoftwareUpdateStatesEnum.UpdateSuccess:
                    case CommonSoftwareUpdateStatesEnum.UpdateFailed:
                    case CommonSoftwareUpdateStatesEnum.Error:
                    case CommonSoftwareUpdateStatesEnum.NoCapability:
                    case CommonSoftwareUpdateStatesEnum.Canceled:
                    case CommonSoftwareUpdateStatesEnum.OtaReady:
                    case CommonSoftwareUpdateStatesEnum.Aborted:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Every state not named below, including any enum value without a case, counts as in
        /// progress.
        /// </summary>
        public bool IsUpdateInProgress
        {
            get
            {
                switch (CurrentSoftwareUpdateState)
                {
                    case CommonSoftwareUpdateStatesEnum.NotStarted:
                    case CommonSoftwareUpdateStatesEnum.RepickingUpdateSite:
                    case CommonSoftwareUpdateStatesEnum.OtaReady:
                    case CommonSoftwareUpdateStatesEnum.Aborted:
                        return false;

                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Percentages are compared with exact double equality. Object.Equals and GetHashCode are
        /// not overridden, so only this typed overload applies these rules.
        /// </summary>
        public bool Equals(SoftwareUpdateProgress other)
        {
            return other != null && other.CurrentSoftwareUpdateState == CurrentSoftwareUpdateState &&
                other.UpdateProgressInPercentage == UpdateProgressInPercentage && other.RemainingTimeInSec == RemainingTimeInSec;
        }
    }

    public class SoftwareVersion
    {
        public SoftwareVersion(Version version, string description = "")
        {
            Version = version;
            Description = description;
        }

        public Version Version { get; }

        public string Description { get; }
    }
}
