// Stand-in for a legacy "settings only" product: what its web pages show and change. The device
// answers a registered parameter request ("getparam ALL") on its results page, scans for Wi-Fi
// networks when its search page is opened, keeps the Wi-Fi profile it is given (and joins that
// network) and keeps its name.
namespace SettingsOnlyProduct;

public record WifiNetwork(string Ssid, string Encryption);

public sealed class LegacyState
{
    public readonly object Lock = new();

    public string Ip { get; init; } = "127.0.0.30";
    public int Port { get; init; } = 80;
    public string Serial { get; init; } = "33000001";
    public string TypeNumber { get; init; } = "1820";
    public string ItemNumber { get; init; } = "1200298";
    public string ProductType { get; init; } = "TELVERO_A9";
    public string Mac { get; set; }
    public string SoftwareVersion { get; init; } = "3.2.1";
    public string FriendlyName { get; set; } = "A9";
    public string JabberId => $"{TypeNumber}.{ItemNumber}.{Serial}@products.vendor.example";

    /// <summary>The networks in the air around the product.</summary>
    public List<WifiNetwork> NetworksInRange { get; } = [new("OneApp-Home", "WPA2PSK"), new("OneApp-Guest", "NONE")];
    /// <summary>The networks its last scan found; none before a scan.</summary>
    public List<WifiNetwork> ScannedNetworks { get; } = [];
    /// <summary>The Wi-Fi profiles it keeps, by profile name; the last one set is the network it joins.</summary>
    public Dictionary<string, (WifiNetwork Network, string Passphrase)> Profiles { get; } = [];
    public string JoinedSsid { get; set; }
    /// <summary>The parameter request the results page answers (null until one is registered).</summary>
    public string RegisteredRequest { get; set; }

    /// <summary>The &lt;value id&gt; pairs of the "getparam ALL" reply, under the ids the product uses.</summary>
    public IEnumerable<(string Id, string Value)> Parameters() =>
    [
        ("htmver", SoftwareVersion), ("imgver", SoftwareVersion), ("bslver", "1.0"), ("cnever", "1.0"),
        ("hwid", "A9-MK1"), ("macaddr", Mac), ("fixpin", "0000"), ("snum", Serial), ("itemno", ItemNumber),
        ("typeno", TypeNumber), ("hostver", SoftwareVersion), ("hwver", "1"),
        ("wifilvl", JoinedSsid == null ? "0" : "4"), ("wifictry", "EU"), ("typeid", ProductType),
    ];
}
