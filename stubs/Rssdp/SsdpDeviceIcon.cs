// Stand-in for Rssdp (not served): an icon of a UPnP device, from its description.
namespace Rssdp;

public class SsdpDeviceIcon
{
    /// <summary>As the description gives it, often relative to the device's location.</summary>
    public Uri Url { get; set; }

    public int Width { get; set; }

    public int Height { get; set; }
}
