// Stand-in for a Zenith product: its mDNS advert, `_zenith._tcp.` with an SRV record for port 80 on
// its own host name, an A record for its own loopback address and the TXT keys the app reads (mac,
// type, item, serial, name), through Makaretu.Dns.Multicast. A renamed product is announced again with its new name.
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

    /// <summary>Advertises the product; after a rename its TXT record is changed in place and announced again
    /// (no goodbye of the old record, which browsers would merge with the new one).</summary>
    public void Publish()
    {
        if (_profile != null)
        {
            var text = _profile.Resources.OfType<TXTRecord>().Single();
            lock (_state.Lock) text.Strings = text.Strings.Select(s => s.StartsWith("name=") ? $"name={_state.FriendlyName}" : s).ToList();
            _discovery.Announce(_profile);
            return;
        }

        var profile = new ServiceProfile($"Zenith-{_state.Serial}", "_zenith._tcp", (ushort)_state.Port, [IPAddress.Parse(_state.Ip)]);
        profile.AddProperty("mac", _state.Mac);
        profile.AddProperty("type", _state.TypeNumber);
        profile.AddProperty("item", _state.ItemNumber);
        profile.AddProperty("serial", _state.Serial);
        lock (_state.Lock) profile.AddProperty("name", _state.FriendlyName);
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
