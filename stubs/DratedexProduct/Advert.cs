// Stand-in for a Dratedex "BNR" product: its mDNS advert through Makaretu.Dns.Multicast.
// _belsabex._tcp. with the TXT keys the app reads (mac, type, item, productType, jid, name) and the
// HTTP port as SRV port; _ralvinex_settings._tcp. (DEVICE_TYPE) too while in setup mode. A rename
// is announced with the new name.
using System.Net;
using Makaretu.Dns;

namespace DratedexProduct;

public sealed class Advert : IDisposable
{
    private readonly Product _product;
    private readonly IPAddress _address;
    private readonly ushort _port;
    private readonly MulticastService _mdns = new();
    private readonly ServiceDiscovery _discovery;
    private readonly List<ServiceProfile> _profiles = [];

    public Advert(Product product, IPAddress address, int port)
    {
        _product = product;
        _address = address;
        _port = (ushort)port;
        _discovery = new ServiceDiscovery(_mdns);
        _mdns.Start();
        Advertise();
    }

    private void Advertise()
    {
        var instance = $"{_product.ProductType}-{_product.Serial}";
        var belsabex = new ServiceProfile(instance, "_belsabex._tcp", _port, [_address]);
        belsabex.AddProperty("mac", _product.Mac);
        belsabex.AddProperty("type", _product.TypeNumber);
        belsabex.AddProperty("item", _product.ItemNumber);
        belsabex.AddProperty("productType", _product.ProductType);
        belsabex.AddProperty("jid", _product.Jid);
        belsabex.AddProperty("name", _product.FriendlyName);
        _profiles.Add(belsabex);
        if (_product.SetupMode)
        {
            var settings = new ServiceProfile(instance, "_ralvinex_settings._tcp", _port, [_address]);
            settings.AddProperty("DEVICE_TYPE", _product.ProductType);
            _profiles.Add(settings);
        }
        foreach (var profile in _profiles)
        {
            _discovery.Advertise(profile);
            _discovery.Announce(profile);
        }
    }

    public void Update()
    {
        lock (_profiles)
        {
            var belsabex = _profiles[0];
            var txt = belsabex.Resources.OfType<TXTRecord>().First();
            txt.Strings.RemoveAll(s => s.StartsWith("name="));
            txt.Strings.Add("name=" + _product.FriendlyName);
            _discovery.Announce(belsabex);
        }
    }

    public void Dispose()
    {
        foreach (var profile in _profiles) _discovery.Unadvertise(profile);
        _discovery.Dispose();
        _mdns.Stop();
    }
}
