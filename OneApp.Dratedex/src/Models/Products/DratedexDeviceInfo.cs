/*
 * Device identity data: serial, MAC, software version and jabber id. ProductDeviceInfo fills these
 * from an API Device record, reading each nested part null-safely.
 */
using OneApp.Dratedex.Api.Device;
using OneApp.Core.Models;
using Device = OneApp.Dratedex.Api.Device.Device;

namespace OneApp.Dratedex.Models.Products;

public class DratedexDeviceInfo
{
    public DratedexDeviceInfo()
    {
    }

    /// <summary>
    /// A missing jabber id defaults to an empty string rather than null.
    /// </summary>
    public DratedexDeviceInfo(string serial, string jabberId = "")
    {
        SerialNumber = serial;
        JabberId = jabberId;
    }

    public bool FriendlyNameIsEditable { get; set; }

    public string? MacAddress { get; set; }

    public string? SoftwareVersion { get; set; }

    public string? SerialNumber { get; set; }

    public string? JabberId { get; set; }

    /// <summary>
    /// Only the serial number decides validity; the MAC and jabber id may be missing.
    /// </summary>
    public bool IsValid => !string.IsNullOrEmpty(SerialNumber);

    public override string ToString()
    {
        return $"SN:{SerialNumber}, Mac:{MacAddress}, Jid:{JabberId}";
    }
}

public class ProductDeviceInfo : DratedexDeviceInfo
{
    public ProductDeviceInfo(Device bnrDeviceInfo, string? jabberId = null)
    {
        SerialNumber = bnrDeviceInfo.ProductId?.SerialNumber;
        SoftwareVersion = bnrDeviceInfo.Software?.Version;
        MacAddress = bnrDeviceInfo.Hardware?.Mac;
        // The name counts as editable whenever the device reports any friendly-name capabilities.
        FriendlyNameIsEditable = bnrDeviceInfo.ProductFriendlyName?.Capabilities != null;

        JabberId jid = default;
        // With no jabber id given, jid stays default and its string form is stored. A given id
        // that fails to parse is replaced by one built from the device's product id.
        if (jabberId != null)
        {
            if (!global::OneApp.Core.Models.JabberId.TryParse(jabberId, out jid))
            {
                jid = ResolveJabberId(bnrDeviceInfo);
            }
        }

        JabberId = jid.ToString();
    }

    public ProductDeviceInfo()
    {
    }

    private JabberId ResolveJabberId(Device device)
    {
        // Type, item and serial numbers come from ProductId and may be null; the domain is fixed.
        return new JabberId(device.ProductId?.TypeNumber, device.ProductId?.ItemNumber, device.ProductId?.SerialNumber, "products.vendor.example");
    }
}
