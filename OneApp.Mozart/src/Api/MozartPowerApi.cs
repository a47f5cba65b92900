using System.Net.WebSockets;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using Polly;
using Polly.Retry;
using System.Net.Http.Headers;

namespace OneApp.Mozart.Api;
#nullable enable
/// <summary>
/// Wrapper over the power, battery, environment and charging endpoints.
/// </summary>
internal class MozartPowerApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartPowerApi(MozartRequestExecutor executor) 
    {
        _executor = executor;
    }

    /// <summary>
    /// Put device into standby
    /// </summary>
    public Task<MozartEmptyResponse> Standby()
    {
        return _executor.Execute(api => api.PostStandbyAsync());
    }

    /// <summary>
    /// Brings all peers in the dranolor peer group to standby.
    /// </summary>
    public Task<MozartEmptyResponse> StandbyAll()
    {
        // Same endpoint as MozartDranolorApi.AllStandby.
        return _executor.Execute(api => api.PostDranolorAllstandbyAsync());
    }

    /// <summary>
    /// Perfom factory reset of the product
    /// </summary>
    public Task<MozartResponse<MozartResult>> PerformFactoryReset()
    {
        // Resets the product to factory state, so callers should confirm with the user before
        // calling.
        return _executor.Execute(api => api.PostFactoryResetAsync());
    }

    /// <summary>
    /// Reboot the device
    /// </summary>
    public Task<MozartEmptyResponse> Reboot()
    {
        return _executor.Execute(api => api.PostRebootAsync());
    }

    /// <summary>
    /// Get Battery diagnostics information, manufacturer and serial number
    /// </summary>
    public Task<MozartResponse<MozartDiagnosticsBatteryValues>> GetBatteryInfo()
    {
        return _executor.Execute(api => api.GetDiagnosticsBatteryAsync());
    }

    /// <summary>
    /// Get the current battery state and time left
    /// </summary>
    public Task<MozartResponse<MozartBatteryState>> GetBatteryState()
    {
        return _executor.Execute(api => api.GetBatteryStateAsync());
    }

    /// <summary>
    /// Updates the devices power state. Currently only setting it to
    /// (manual) standby is supported...
    /// </summary>
    public Task<MozartEmptyResponse> SetPowerState(MozartPowerStateEnum state)
    {
        // Per the summary, the device accepts only standby as the target state.
        return _executor.Execute(api => api.SetPowerStateAsync(state));
    }
    
    /// <summary>
    /// Retrieves the devices power state.
    /// </summary>
    public Task<MozartResponse<MozartPowerStateEnum>> GetPowerState()
    {
        return _executor.Execute(api => api.GetPowerStateAsync());
    }

    /// <summary>
    /// Retrieves current Mozart environment
    /// </summary>
    public Task<MozartResponse<MozartProductEnvironment>> GetMozartEnvironment()
    {
        return _executor.Execute(api => api.GetProductEnvironmentAsync());
    }

    /// <summary>
    /// Sets current Mozart environment
    /// </summary>
    public Task<MozartResponse<MozartProductEnvironment>> SetMozartEnvironment(MozartProductEnvironment environment)
    {
        return _executor.Execute(api => api.SetProductEnvironmentAsync(environment));
    }

    /// <summary>
    /// Retrieves power management settings related to standby handling.
    /// </summary>
    public Task<MozartResponse<MozartStandbySettings>> GetStandbySettingsAsync()
    {
        return _executor.Execute(api => api.GetStandbySettingsAsync());
    }

    /// <summary>
    /// Sets power management settings related to standby handling.
    /// </summary>
    public Task<MozartEmptyResponse> SetStandbySettingsAsync(int timeoutInterval)
    {
        // Sends only BatteryTimeout, so any other standby fields in the body keep their defaults.
        return _executor.Execute(api => api.SetStandbySettingsAsync(new MozartStandbySettings {BatteryTimeout = timeoutInterval}));
    }

    /// <summary>
    /// Get whether wireless charging is enabled on supported products.
    /// </summary>
    public Task<MozartResponse<MozartWirelessChargingStatus>> GetWirelessChargingEnabledAsync(CancellationToken cancellationToken = default)
    {
        // The token is passed on to the request; none of the other methods in these wrappers take
        // one.
        return _executor.Execute(api => api.GetWirelessChargingStatusAsync(cancellationToken));
    }

    /// <summary>
    /// Enables or disables wireless charging on supported products.
    /// </summary>
    public Task<MozartEmptyResponse> SetWirelessChargingEnabledAsync(bool enabled, CancellationToken cancellationToken = default)
    {
        return _executor.Execute(api => api.SetWirelessChargingSettingsAsync(new MozartWirelessChargingSettings { Enabled = enabled}, cancellationToken));
    }
}
#nullable restore
