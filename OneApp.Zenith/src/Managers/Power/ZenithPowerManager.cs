/*
 * Adapts the product power interface for a Zenith product, where reboot is the only operation sent
 * to the device, through ZenithPowerApi. Every other operation delegates to
 * DebugTask.ShouldNotBeCalledAsync, in most cases passing a fallback value such as Unknown for the
 * power state or false for the auto on/off status.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using OneApp.Logging;
using OneApp.Utilities;
using OneApp.Zenith.Api.Power;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Zenith.Managers.Power;

public class ZenithPowerManager : IProductPowerManager
{
    private readonly ZenithPowerApi _powerApi;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ZenithPowerManager));

    public ZenithPowerManager(ZenithPowerApi powerApi)
    {
        _powerApi = powerApi;
        OnStandbyChanged?.Invoke(this, false);
    }

    public event System.EventHandler<bool>? OnStandbyChanged;
    public event System.EventHandler<BatteryInfo>? BatteryChanged;

    public Task<bool> EnterAllStandbyAsync() => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> EnterStandbyAsync() => DebugTask.ShouldNotBeCalledAsync<bool>();

    /// <summary>
    /// The power state falls back to Unknown and the standby settings to 0, and the nullable
    /// toggles fall back to false rather than null.
    /// </summary>
    public Task<ProductPowerState> GetPowerStateAsync() => DebugTask.ShouldNotBeCalledAsync<ProductPowerState>(ProductPowerState.Unknown);
    public Task ActivateSpeakerAsync() => DebugTask.ShouldNotBeCalledAsync();
    public Task<int?> GetStandbySettingsAsync() => DebugTask.ShouldNotBeCalledAsync<int?>(0);
    public Task<bool> SetStandbySettingsAsync(bool value) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task<bool?> GetWirelessChargingEnabledAsync() => DebugTask.ShouldNotBeCalledAsync<bool?>(false);

    public Task<bool> SetWirelessChargingEnabledAsync(bool enabled) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task<bool?> GetAutoOnOffStatusAsync() => DebugTask.ShouldNotBeCalledAsync<bool?>(false);

    public Task<bool> SetAutoOnOffStatusAsync(bool enabled) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task<AutoOnOffTimerValues> GetAutoOnOffTimerAsync(CancellationToken token = default) => DebugTask.ShouldNotBeCalledAsync<AutoOnOffTimerValues>(default);

    public Task<bool> SetAutoOnOffTimerAsync(AutoOnOffTimerValues value, CancellationToken token = default) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task<BatteryInfo?> GetBatteryInfoAsync() => DebugTask.ShouldNotBeCalledAsync<BatteryInfo?>();

    public Task<BatteryHealthInfo?> GetBatteryHealthInfoAsync() => DebugTask.ShouldNotBeCalledAsync<BatteryHealthInfo?>();

    /// <summary>
    /// Returns true as soon as the device accepts the reboot request; it does not wait for the
    /// product to come back.
    /// </summary>
    public async Task<bool> EnterRebootAsync()
    {
        var response = await _powerApi.Reboot();
        if (!response.IsSuccessful)
        {
            // A rejected request is logged as a warning and reported to the caller as false.
            _logger.Warn($"Failed rebooting {response.ResponseError}");
            return false;
        }

        return true;
    }
}
