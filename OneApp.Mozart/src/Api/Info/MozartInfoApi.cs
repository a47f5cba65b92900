/*
 * Reads and writes product identity and state on the device through the shared
 * MozartRequestExecutor, with one client call per method. Some methods return the executor's task
 * directly and others await it, but both give the same response type.
 */
using System.Threading.Tasks;

namespace OneApp.Mozart.Api.Info;

internal class MozartInfoApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartInfoApi(MozartRequestExecutor executor)
    {
        _executor = executor;
    }

    public Task<MozartResponse<MozartProductInformation>> GetDeviceInfo()
    {
        return _executor.Execute(api => api.GetProductInfoAsync());
    }

    public Task<MozartEmptyResponse> SetFriendlyName(string name)
    {
        // The body is built before the lambda, so the lambda only captures an object that is
        // already complete.
        var body = new MozartProductFriendlyName() { FriendlyName = name };
        return _executor.Execute(api => api.SetProductFriendlyNameAsync(body));
    }

    public Task<MozartResponse<MozartCastTosAcceptanceState>> GetGoogleAcceptedStatus()
    {
        // The async lambda gives the same response as the plain lambdas used by the other methods.
        return _executor.Execute(async api => await api.GetCastTosAcceptedAsync());
    }

    public async Task<MozartResponse<MozartPlacementEnum>> GetPlacementAsync()
    {
        return await _executor.Execute(api => api.GetPlacementAsync());
    }

    public async Task<MozartResponse<MozartProductState>> GetProductStateAsync()
    {
        return await _executor.Execute(api => api.GetProductStateAsync());
    }
}
