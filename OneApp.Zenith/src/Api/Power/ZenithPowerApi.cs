/*
 * Sends factory-reset and reboot commands, which return an empty response, and reads battery
 * diagnostics as a typed response, each through one call on the shared request executor.
 */
using System.Threading.Tasks;

namespace OneApp.Zenith.Api.Power;

public class ZenithPowerApi
{
    private readonly ZenithRequestExecutor _executor;

    internal ZenithPowerApi(ZenithRequestExecutor executor)
    {
        _executor = executor;
    }

    public Task<ZenithEmptyResponse> PerformFactoryReset()
    {
        return _executor.Execute(api => api.PutFactoryResetAsync());
    }

    public Task<ZenithEmptyResponse> Reboot()
    {
        return _executor.Execute(api => api.PutRebootAsync());
    }

    public Task<ZenithResponse<ZenithDiagnosticsBatteryValues>> GetBatteryInfo()
    {
        return _executor.Execute(api => api.GetDiagnosticsBatteryAsync());
    }
}
