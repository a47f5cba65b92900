// Stand-in for Rssdp (not served): the root device of a UPnP description, parsed from its XML.
using System.Xml.Linq;

namespace Rssdp;

public class SsdpRootDevice : SsdpDevice
{
    /// <summary>Where the description was read.</summary>
    public Uri Location { get; set; }

    /// <summary>The description's URLBase; without one, its Location, as UPnP says.</summary>
    public Uri UrlBase { get; set; }

    /// <summary>Reads a UPnP device description (the root device; embedded devices are left out).</summary>
    public static SsdpRootDevice Parse(string descriptionXml, Uri location)
    {
        var root = XDocument.Parse(descriptionXml).Root;
        var device = Child(root, "device") ?? throw new FormatException("The description has no device element.");

        var rootDevice = new SsdpRootDevice
        {
            Location = location,
            UrlBase = ToUri(Value(root, "URLBase")) ?? location,
            DeviceType = ShortType(Value(device, "deviceType")).type,
            FriendlyName = Value(device, "friendlyName"),
            Manufacturer = Value(device, "manufacturer"),
            ModelName = Value(device, "modelName"),
            Udn = Value(device, "UDN")
        };

        foreach (var icon in Children(Child(device, "iconList"), "icon"))
        {
            rootDevice.Icons.Add(new SsdpDeviceIcon
            {
                Url = ToUri(Value(icon, "url")),
                Width = int.TryParse(Value(icon, "width"), out var width) ? width : 0,
                Height = int.TryParse(Value(icon, "height"), out var height) ? height : 0
            });
        }

        foreach (var service in Children(Child(device, "serviceList"), "service"))
        {
            var (typeNamespace, type, version) = ShortType(Value(service, "serviceType"));
            rootDevice.Services.Add(new SsdpService
            {
                ServiceTypeNamespace = typeNamespace,
                ServiceType = type,
                ServiceVersion = version,
                ControlUrl = ToUri(Value(service, "controlURL"))
            });
        }

        return rootDevice;
    }

    private static XElement Child(XElement element, string name) => Children(element, name).FirstOrDefault();

    private static IEnumerable<XElement> Children(XElement element, string name) =>
        element?.Elements().Where(e => e.Name.LocalName == name) ?? Enumerable.Empty<XElement>();

    private static string Value(XElement element, string name) => Child(element, name)?.Value.Trim();

    private static Uri ToUri(string value) =>
        string.IsNullOrEmpty(value) ? null : Uri.TryCreate(value, UriKind.RelativeOrAbsolute, out var uri) ? uri : null;

    /// <summary>"urn:schemas-upnp-org:service:ContentDirectory:1" gives (schemas-upnp-org, ContentDirectory, 1); other text is the type itself.</summary>
    private static (string typeNamespace, string type, int version) ShortType(string fullType)
    {
        var parts = fullType?.Split(':');
        if (parts is { Length: 5 } && parts[0] == "urn")
        {
            return (parts[1], parts[3], int.TryParse(parts[4], out var version) ? version : 0);
        }

        return (null, fullType, 0);
    }
}
