// Stand-in for Zeroconf (not served): what a scan asks for and how it runs.
namespace Zeroconf;

public abstract class ZeroconfOptions
{
    protected ZeroconfOptions(IEnumerable<string> protocols)
    {
        Protocols = protocols.ToList();
    }

    /// <summary>DNS-SD service types, e.g. "_http._tcp.local.".</summary>
    public IReadOnlyList<string> Protocols { get; }

    public TimeSpan ScanTime { get; set; } = TimeSpan.FromSeconds(2);

    public ScanQueryType ScanQueryType { get; set; } = ScanQueryType.StandardQueryAndStandardResponse;

    /// <summary>When false, the scan waits until no other non-overlapped scan runs.</summary>
    public bool AllowOverlappedQueries { get; set; }
}
