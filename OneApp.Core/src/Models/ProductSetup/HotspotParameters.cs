/*
 * Holds hotspot setup state: the original WiFi network, a wrong-password flag, a WiFi error state
 * and the first error message reported.
 */
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Networking;

namespace OneApp.Core.Models.ProductSetup
{
    public class HotspotParameters
    {
        private WifiErrorState _failedWifiSetup;

        public WifiNetworkInfo OriginalWifi { get; set; }

        public bool WrongPassword { get; set; }

        public WifiErrorState FailedWifiSetup
        {
            get => _failedWifiSetup;
            set
            {
                _failedWifiSetup = value;
                // Resetting the state to None also clears the stored error, so a later AddError
                // can record a fresh one.
                if (_failedWifiSetup == WifiErrorState.None)
                {
                    Error = null;
                }
            }
        }

        public ErrorMessageBlock Error { get; private set; }

        public void AddError(ErrorMessageBlock errorMessage)
        {
            // Keeps only the first error. Later calls are ignored until FailedWifiSetup is set
            // back to None.
            Error ??= errorMessage;
        }
    }
}
