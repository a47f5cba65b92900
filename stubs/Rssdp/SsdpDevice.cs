// Stand-in for Rssdp (not served): a UPnP device as its description tells it.
namespace Rssdp;

public class SsdpDevice
{
    /// <summary>The short type, e.g. "MediaServer" of urn:schemas-upnp-org:device:MediaServer:1.</summary>
    public string DeviceType { get; set; }

    public string FriendlyName { get; set; }

    public string Manufacturer { get; set; }

    public string ModelName { get; set; }

    public string Udn { get; set; }

    public IList<SsdpDeviceIcon> Icons { get; } = new List<SsdpDeviceIcon>();

    public IList<SsdpService> Services { get; } = new List<SsdpService>();
}
