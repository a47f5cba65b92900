/*
 * Exposes the device's network status as one read, forwarded through the shared
 * MozartRequestExecutor, returning the response task without awaiting it.
 */
using System.Threading.Tasks;

namespace OneApp.Mozart.Api.Info;

internal class MozartNetworkApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartNetworkApi(MozartRequestExecutor executor)
    {
        _executor = executor;
    }

    public Task<MozartResponse<MozartNetworkStatus>> GetNetworkStatus()
    {
        return _executor.Execute(api => api.GetNetworkStatusAsync());
    }
}
