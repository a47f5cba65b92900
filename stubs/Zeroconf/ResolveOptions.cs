// Stand-in for Zeroconf (not served): options of a resolve of service types.
namespace Zeroconf;

public class ResolveOptions : ZeroconfOptions
{
    public ResolveOptions(IEnumerable<string> protocols) : base(protocols)
    {
    }
}
