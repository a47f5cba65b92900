// Stand-in for Zeroconf (not served): a host and a service as the resolver built them.
namespace Zeroconf;

internal sealed class ZeroconfHost : IZeroconfHost
{
    public string DisplayName { get; init; }

    public string Hostname { get; init; }

    public IReadOnlyList<string> IPAddresses { get; init; }

    public IReadOnlyList<string> Domains { get; init; }

    public IReadOnlyDictionary<string, IService> Services { get; init; }

    public override string ToString() => $"{DisplayName} ({string.Join(", ", IPAddresses)})";
}

internal sealed class ZeroconfService : IService
{
    public string Name { get; init; }

    public int Port { get; init; }

    public IReadOnlyList<IReadOnlyDictionary<string, string>> Properties { get; init; }
}
