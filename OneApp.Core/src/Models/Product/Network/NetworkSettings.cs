/*
 * Ethernet and Wi-Fi status, IP address, Wi-Fi quality text and RSSI; the two strings start empty
 * rather than null.
 */
namespace OneApp.Core.Models.Product.Network;

public class NetworkSettings
{
    public NetworkInterfaceStatus EthernetStatus { get; set; }

    public string IpAddress { get; set; } = string.Empty;

    public string WifiQuality { get; set; } = string.Empty;

    public int? RssiLevel { get; set; }

    public NetworkInterfaceStatus WifiStatus { get; set; }
}
