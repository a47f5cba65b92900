/*
 * Exposes one read of the product's network status, passed through the shared request executor as
 * a typed response.
 */
using System.Threading.Tasks;

namespace OneApp.Zenith.Api.Network;

public class ZenithNetworkApi
{
    private readonly ZenithRequestExecutor _executor;

    internal ZenithNetworkApi(ZenithRequestExecutor executor)
    {
        _executor = executor;
    }

    public Task<ZenithResponse<ZenithNetworkStatus>> GetNetworkStatus()
    {
        return _executor.Execute(api => api.GetNetworkStatusAsync());
    }
}
