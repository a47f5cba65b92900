// Stand-in for Zeroconf (not served): a host that answered, with its services.
namespace Zeroconf;

public interface IZeroconfHost
{
    string DisplayName { get; }

    /// <summary>The host name of its services, e.g. "speaker.local".</summary>
    string Hostname { get; }

    IReadOnlyList<string> IPAddresses { get; }

    /// <summary>The service types the host answered for, as asked, e.g. "_http._tcp.local.".</summary>
    IReadOnlyList<string> Domains { get; }

    /// <summary>By full instance name, e.g. "Kitchen._http._tcp.local".</summary>
    IReadOnlyDictionary<string, IService> Services { get; }
}
