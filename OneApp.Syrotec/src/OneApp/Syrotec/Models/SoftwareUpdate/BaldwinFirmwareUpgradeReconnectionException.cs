namespace OneApp.Syrotec.Models.SoftwareUpdate
{
        /// <summary>
        /// Exception used to indicate an error reconnecting to the device
        /// after it's finished upgrading.
        /// </summary>
        public class BaldwinFirmwareUpgradeReconnectionException : BaldwinFirmwareUpgradeException
        {
                /// <summary>
                /// Constructor.
                /// </summary>
                /// <param name="msg">Exception message.</param>
                public BaldwinFirmwareUpgradeReconnectionException(string msg)
                        : base(msg)
                {
                }

                /// <summary>
                /// Constructor.
                /// </summary>
                /// <param name="msg">Exception message.</param>
                /// <param name="e">
                /// Exception being wrapped by this exception.
                /// </param>
                public BaldwinFirmwareUpgradeReconnectionException(
                        string msg,
                        System.Exception e
                ) : base(msg, e)
                {
                }
        }
}
