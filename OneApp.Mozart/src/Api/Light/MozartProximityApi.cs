/*
 * Gets and sets the device's proximity settings, each method forwarding one client call through
 * the shared MozartRequestExecutor.
 */
using System.Threading.Tasks;

namespace OneApp.Mozart.Api.Light;

internal class MozartProximityApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartProximityApi(MozartRequestExecutor executor)
    {
        _executor = executor;
    }

    public Task<MozartResponse<MozartProximitySettings>> GetProximityStatusAsync()
    {
        return _executor.Execute(async api => await api.GetProximitySettingsAsync());
    }

    public Task<MozartResponse<MozartProximitySettings>> SetProximityStatusAsync(MozartProximitySettings proximityStatus)
    {
        // The set call also returns a settings response, not an empty one.
        return _executor.Execute(api => api.SetProximitySettingsAsync(proximityStatus));
    }
}
