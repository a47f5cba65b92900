/*
 * Wraps a scanned wireless network and classifies its RSSI into a signal strength once, in the
 * constructor. The strength is never recalculated, and the wrapped item cannot be replaced from
 * outside the class.
 */
using OneApp.Core.Interfaces.Product.Wifi;

namespace OneApp.Core.Models.ProductSetup
{
    public class WirelessNetwork
    {
        private IWirelessNetwork _wirelessNetwork;
        private SignalStrength _signalStrength;

        public WirelessNetwork(IWirelessNetwork wirelessNetworkItem)
        {
            WirelessNetworkItem = wirelessNetworkItem;
            // Must run after the item is assigned, because CalculateSignalStrength reads the
            // backing field.
            SignalStrength = CalculateSignalStrength();
        }

        public IWirelessNetwork WirelessNetworkItem
        {
            get => _wirelessNetwork;
            private set => _wirelessNetwork = value;
        }

        public SignalStrength SignalStrength
        {
            get => _signalStrength;
            private set => _signalStrength = value;
        }

        /// <summary>
        /// Utility property for binding in collections where later actions needs to obtain the results.
        /// </summary>
        public bool IsEmpty => string.IsNullOrEmpty(_wirelessNetwork?.Ssid);

        public override string ToString()
        {
            return _wirelessNetwork?.Ssid ?? string.Empty;
        }

        #region Private methods

        private SignalStrength CalculateSignalStrength()
        {
            // With no network the value falls back to -120, which gives Weak. Thresholds are -50
            // and above for Strong and -70 to -51 for Medium, so -65 gives Medium and -71 gives
            // Weak.
            var rSsi = _wirelessNetwork?.Rssi ?? -120;

            if (rSsi >= -50) // Excellent signal strength
            {
                return SignalStrength.Strong;
            }

            if (rSsi >= -70) // Acceptable signal strength
            {
                return SignalStrength.Medium;
            }

            // Unacceptable signal strength
            return SignalStrength.Weak;
        }

        #endregion
    }
}
