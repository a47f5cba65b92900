/*
 * Immutable snapshot of a background software update: the current state, a progress number and
 * optional developer detail, all set once by the constructor with no validation or range check.
 */
using OneApp.Core.Models.Product.Software;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;

namespace OneApp.SharedPortableAudio.Interfaces.DFU
{
    public class BackgroundSoftwareUpdateProgressInfo
    {
        public BackgroundSoftwareUpdateProgressInfo(PortableSoftwareUpdateStatesEnum currentUpdateState,
            double progressInDecimals, DeveloperSoftwareUpdateProgress? developerSoftwareProgressInfo)
        {
            CurrentUpdateState = currentUpdateState;
            ProgressInDecimals = progressInDecimals;
            DeveloperSoftwareProgressInfo = developerSoftwareProgressInfo;
        }

        /// <summary>
        /// Null when the caller has no developer progress to report.
        /// </summary>
        public DeveloperSoftwareUpdateProgress? DeveloperSoftwareProgressInfo { get; }
        public PortableSoftwareUpdateStatesEnum CurrentUpdateState { get; }
        public double ProgressInDecimals { get; }
    }
}
