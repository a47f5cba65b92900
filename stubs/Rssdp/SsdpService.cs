// Stand-in for Rssdp (not served): a service of a UPnP device, from its description.
namespace Rssdp;

public class SsdpService
{
    /// <summary>The short type, e.g. "ContentDirectory" of urn:schemas-upnp-org:service:ContentDirectory:1.</summary>
    public string ServiceType { get; set; }

    public string ServiceTypeNamespace { get; set; }

    public int ServiceVersion { get; set; }

    /// <summary>As the description gives it, often relative to the device's UrlBase.</summary>
    public Uri ControlUrl { get; set; }
}
