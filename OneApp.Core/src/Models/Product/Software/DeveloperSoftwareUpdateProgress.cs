/*
 * Mutable progress record for a software transfer: byte counts, speed, state text and timestamps.
 * Setting TransferringTimestamp moves its old value into PreviousTransferringTimestamp, so
 * ElapsedTransferringDeltaTime gives the gap between the last two assignments.
 * ElapsedTransferringTime runs from StartedTransferringTimestamp to EndedTransferringTimestamp, or
 * to the current time while no end has been set.
 */
using OneApp.Core.Models.Enums;
using System;

namespace OneApp.Core.Models.Product.Software
{
    public class DeveloperSoftwareUpdateProgress
    {
        /// <summary>
        /// DateTime.MinValue means "not set yet". Unassigned DateTime properties also default to
        /// MinValue, and the elapsed-time properties test against it.
        /// </summary>
        private DateTime _transferringTimestamp = DateTime.MinValue;

        public string VersionToUpdateTo { get; set; }

        public string ProductName { get; set; }

        public double Progress { get; set; }

        public double EstimatedTimeRemainingInSec { get; set; }

        public int TransferredBytes { get; set; }

        public int TotalBytesToTransfer { get; set; }

        public double Speed { get; set; }

        public string LatestState { get; set; }

        public bool IsWaitingForSignalToProceedReboot { get; set; }

        public DateTime StartedTransferringTimestamp { get; set; }

        // If not initialized, it means we are still transferring data
        public DateTime EndedTransferringTimestamp { get; set; }

        public DateTime PreviousTransferringTimestamp { get; private set; } = DateTime.MinValue;

        public DateTime TransferringTimestamp
        {
            get
            {
                return _transferringTimestamp;
            }
            set
            {
                // Capture the current (and now previous) value before overwriting
                PreviousTransferringTimestamp = _transferringTimestamp;

                // Update the current transferring timestamp
                _transferringTimestamp = value;
            }
        }

        /// <summary>
        /// Stays zero until the setter has run twice, because the first assignment copies MinValue
        /// into Previous. Two assignments made two seconds apart give a delta of 2 seconds.
        /// </summary>
        public TimeSpan ElapsedTransferringDeltaTime =>
            (PreviousTransferringTimestamp == DateTime.MinValue)
                ? TimeSpan.Zero
                : TransferringTimestamp - PreviousTransferringTimestamp;

        /// <summary>
        /// The end timestamp is checked first, so once it is assigned the result stops growing.
        /// With neither timestamp set, the result is zero.
        /// </summary>
        public TimeSpan ElapsedTransferringTime =>
            (EndedTransferringTimestamp != DateTime.MinValue)
                ? EndedTransferringTimestamp - StartedTransferringTimestamp
                : (StartedTransferringTimestamp != DateTime.MinValue)
                    ? DateTime.Now - StartedTransferringTimestamp
                    : TimeSpan.Zero;
    }
}
