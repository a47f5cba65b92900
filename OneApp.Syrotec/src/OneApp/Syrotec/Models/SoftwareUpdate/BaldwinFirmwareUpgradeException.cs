using System;

namespace OneApp.Syrotec.Models.SoftwareUpdate
{
        /// <summary>
        /// Captures a failure to upgrade a Baldwin firmware.
        /// </summary>
        public class BaldwinFirmwareUpgradeException : Exception
        {
                /// <summary>
                /// Initializes an instance of the
                /// <see cref="BaldwinFirmwareUpgradeException"/> class.
                /// </summary>
                public BaldwinFirmwareUpgradeException()
                {

                }

                /// <summary>
                /// Initializes an instance of the
                /// <see cref="BaldwinFirmwareUpgradeException"/> class.
                /// </summary>
                public BaldwinFirmwareUpgradeException(string message) : base(message)
                {

                }

                /// <summary>
                /// Initializes an instance of the
                /// <see cref="BaldwinFirmwareUpgradeException"/> class.
                /// </summary>
                public BaldwinFirmwareUpgradeException(
                        string message,
                        Exception exception)
                        : base(message, exception)
                {

                }
        }
}
