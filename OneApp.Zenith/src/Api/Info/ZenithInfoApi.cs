/*
 * Reads product information and renames the product, each through one call on the shared request
 * executor.
 */
using System.Threading.Tasks;

namespace OneApp.Zenith.Api.Info;

public class ZenithInfoApi
{
    private readonly ZenithRequestExecutor _executor;

    internal ZenithInfoApi(ZenithRequestExecutor executor)
    {
        _executor = executor;
    }

    public Task<ZenithResponse<ZenithProductInformation>> GetDeviceInfo()
    {
        return _executor.Execute(api => api.GetProductInfoAsync());
    }

    /// <summary>
    /// Wraps the name in a ZenithProductFriendlyName body before the call, so the lambda captures
    /// that one object.
    /// </summary>
    public Task<ZenithEmptyResponse> SetFriendlyName(string name)
    {
        var body = new ZenithProductFriendlyName {
            FriendlyName = name
        };
        return _executor.Execute(api => api.SetProductFriendlyNameAsync(body));
    }
}
