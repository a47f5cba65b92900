// Stand-in for a Zenith product: its mDNS advert, `_zenith._tcp.` with an SRV record for port 80 on
// its own host name, an A record for its own loopback address and the TXT keys the app reads (mac,
// type, item, serial, name), through Makaretu.Dns.Multicast. A renamed product is announced again.
using System.Net;
using Makaretu.Dns;

namespace ZenithProduct;

public sealed class Advert : IDisposable
{
    private readonly MulticastService _mdns = new();
    private readonly ServiceDiscovery _discovery;
    private readonly ZenithState _state;
    private ServiceProfile _profile;

    public Advert(ZenithState state)
    {
        _state = state;
        _discovery = new ServiceDiscovery(_mdns);
        _mdns.Start();
        Publish();
    }

    /// <summary>Advertises the product as it is now (after a rename, with its new name).</summary>
    public void Publish()
    {
        if (_profile != null)
        {
            _discovery.Unadvertise(_profile);
        }

        var profile = new ServiceProfile($"Zenith-{_state.Serial}", "_zenith._tcp", (ushort)_state.Port, [IPAddress.Parse(_state.Ip)]);
        profile.AddProperty("mac", _state.Mac);
        profile.AddProperty("type", _state.TypeNumber);
        profile.AddProperty("item", _state.ItemNumber);
        profile.AddProperty("serial", _state.Serial);
        profile.AddProperty("name", _state.FriendlyName);
        _profile = profile;
        _discovery.Advertise(profile);
        _discovery.Announce(profile);
    }

    public void Dispose()
    {
        _discovery.Unadvertise();
        _discovery.Dispose();
        _mdns.Stop();
    }
}
