/*
 * Describes a scanned network; Rssi is nullable, so a network can have no signal value.
 */
namespace OneApp.Core.Interfaces.Product.Wifi
{
    public interface IWirelessNetwork
    {
        #region Input properties

        string Ssid { get; }

        string Encryption { get; }

        int? Rssi { get; }

        string Quality { get; }
        #endregion Input properties
    }
}
