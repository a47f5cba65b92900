// Stand-in for Zeroconf (not served): one service instance of a host.
namespace Zeroconf;

public interface IService
{
    /// <summary>The instance name, e.g. "Kitchen".</summary>
    string Name { get; }

    int Port { get; }

    /// <summary>One dictionary per TXT record.</summary>
    IReadOnlyList<IReadOnlyDictionary<string, string>> Properties { get; }
}
