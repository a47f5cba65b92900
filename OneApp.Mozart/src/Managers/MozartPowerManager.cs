/*
 * Adapts a Mozart power API and notification handler to the product power-manager interface,
 * turning API results into product power states, battery info and booleans. Each request method
 * awaits one API call and, when the result reports failure, logs a warning and falls back to
 * Unknown, null or false. The constructor subscribes to the handler's battery notifications and
 * Dispose unsubscribes, so battery pushes are re-raised as BatteryChanged only between those two
 * calls. The auto on/off members delegate to DebugTask.ShouldNotBeCalledAsync instead of the API.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product.Power;
using OneApp.Logging;
using OneApp.Core.Models.Product.Battery;
using OneApp.Mozart.Api;
using OneApp.Mozart.Notifications;
using OneApp.Utilities;

namespace OneApp.Mozart.Managers;

internal class MozartPowerManager : IProductPowerManager
{
    /// <summary>
    /// Shared by all instances, under a fixed logger name.
    /// </summary>
    private static readonly ILogger
        _logger = LoggerFactory.CreateLogger("MozartPowerManager");

    private readonly MozartPowerApi _powerApi;
    private readonly IMozartNotificationHandler _notificationHandler;

    public MozartPowerManager(MozartPowerApi powerApi, IMozartNotificationHandler notificationHandler)
    {
        _powerApi = powerApi;
        _notificationHandler = notificationHandler;
        // Subscribing here means battery notifications reach BatteryChanged from construction
        // until Dispose detaches them.
        AttachEventHandlers();
    }

    public event EventHandler<BatteryInfo> BatteryChanged;
    public event EventHandler<bool> OnStandbyChanged;

    public async Task<ProductPowerState> GetPowerStateAsync()
    {
        var result = await _powerApi.GetPowerState();
        // The property pattern matches only a non-null result whose IsSuccessful is false.
        if (result is { IsSuccessful: false })
        {
            _logger.Warn($"Failed getting power state: {result.ResponseError?.Message}");
            return ProductPowerState.Unknown;
        }
        // Any API value other than Standby or On maps to Unknown.
        switch (result.Result.Value)
        {
            case MozartPowerStateEnumValue.Standby:
                return ProductPowerState.Standby;
            case MozartPowerStateEnumValue.On:
                return ProductPowerState.On;
            default:
                return ProductPowerState.Unknown;
        }
    }

    public async Task<bool> EnterStandbyAsync()
    {
        var response = await _powerApi.Standby();
        if (response is { IsSuccessful: false })
        {
            _logger.Warn($"Failed putting product in standby: {response.ResponseError?.Message}");
            return false;
        }
        return true;
    }

    public async Task<bool> EnterAllStandbyAsync()
    {
        // Calls StandbyAll rather than Standby, with the same failure handling as
        // EnterStandbyAsync.
        var response = await _powerApi.StandbyAll();
        if (response is { IsSuccessful: false })
        {
            _logger.Warn($"Failed executing standy all on product: {response.ResponseError?.Message}");
            return false;
        }
        return true;
    }

    public async Task<bool> EnterRebootAsync()
    {
        try
        {
            var response = await _powerApi.Reboot();
            if (response is { IsSuccessful: false })
            {
                _logger.Warn($"Failed rebooting");
                return false;
            }
            return true;
        }
        catch (HttpRequestException)
        {
            // A connection failure counts as success, on the assumption that the device dropped
            // the request because it is rebooting; other exception types still propagate to the
            // caller.
            _logger.Debug(() => $"HttpRequestException occurred. Assuming that means device is rebooting.");
            return true;
        }
    }

    public async Task<BatteryInfo> GetBatteryInfoAsync()
    {
        var response = await _powerApi.GetBatteryInfo();
        if (response is { IsSuccessful: false })
        {
            _logger.Warn($"Failed getting battery info");
            return null;
        }
        // The state is converted once to choose which remaining time to report: Charging uses the
        // minutes to full charge, and any other state uses the playing minutes. For example,
        // Charging with RemainingChargingTimeMinutes 45 gives a 45-minute span, while BatteryLow
        // gives the playing-time minutes.
        var isCharging = Convert(response.Result.State) == BatteryChargeState.Charging;
        return new BatteryInfo(response.Result.BatteryLevelPercent, Convert(response.Result.State),
            TimeSpan.FromMinutes(isCharging ?
            response.Result.RemainingChargingTimeMinutes : response.Result.RemainingPlayingTimeMinutes));
    }

    public async Task<BatteryHealthInfo> GetBatteryHealthInfoAsync()
    {
        // Reads the same battery endpoint as GetBatteryInfoAsync but passes both remaining times
        // through as raw minutes, alongside capacity, cycle count and manufacturer date.
        var response = await _powerApi.GetBatteryInfo();
        if (response is { IsSuccessful: false })
        {
            _logger.Warn($"Failed getting battery info");
            return null;
        }
        var batteryCapacityPercent = response.Result.BatteryCapacityPercent;
        var batteryLevelPercent = response.Result.BatteryLevelPercent;
        var remainingChargingTimeMinutes = response.Result.RemainingChargingTimeMinutes;
        var manufactorDate = response.Result.ManufacturerDate;
        var cycleCount = response.Result.CycleCount;
        var batteryChargeState = Convert(response.Result.State);
        return new BatteryHealthInfo(batteryCapacityPercent, batteryLevelPercent, remainingChargingTimeMinutes, cycleCount,
            response.Result.RemainingPlayingTimeMinutes, batteryChargeState, manufactorDate);

    }

    public async Task ActivateSpeakerAsync()
    {
        // Wakes the speaker by setting the power state to On; the returned result is not examined
        // here.
        var state = new MozartPowerStateEnum() { Value = MozartPowerStateEnumValue.On };
        await _powerApi.SetPowerState(state);
    }

    public void Dispose()
    {
        // Removes the battery subscription made in the constructor, so the handler stops calling
        // into this manager.
        DetachEventHandlers();
    }

    public async Task<int?> GetStandbySettingsAsync()
    {
        var response = await _powerApi.GetStandbySettingsAsync();
        // Returns the raw battery timeout on success, or null on failure.
        if (response.IsSuccessful) return response.Result.BatteryTimeout;
        _logger.Warn($"Something went wrong while getting standby settings. Error: {response.ResponseError}");
        return null;
    }

    public async Task<bool> SetStandbySettingsAsync(bool value)
    {
        // True writes 90 and false writes 0, so GetStandbySettingsAsync later reads back that
        // number rather than a bool.
        var newValue = value ? 90 : 0;
        var setResult = await _powerApi.SetStandbySettingsAsync(newValue);
        if (setResult is { IsSuccessful: false })
        {
            _logger.Warn($"Something went wrong while setting standby settings. Error: {setResult.ResponseError}");
        }
        // The success flag is returned whether or not a warning was logged.
        return setResult.IsSuccessful;
    }

    public async Task<bool?> GetWirelessChargingEnabledAsync()
    {
        var response = await _powerApi.GetWirelessChargingEnabledAsync();
        // Null lets callers tell a failed read apart from a disabled state.
        if (response.IsSuccessful)
            return response.Result.Enabled;
        _logger.Warn($"Something went wrong while getting wireless charging. Error: {response.ResponseError}");
        return null;
    }

    public async Task<bool> SetWirelessChargingEnabledAsync(bool enabled)
    {
        var result = await _powerApi.SetWirelessChargingEnabledAsync(enabled);
        if (result is { IsSuccessful: false })
        {
            _logger.Warn($"Something went wrong while setting wireless charging to {enabled}. Error: {result.ResponseError}");
        }
        return result.IsSuccessful;
    }

    /// <summary>
    /// Each auto on/off member returns DebugTask.ShouldNotBeCalledAsync with a default result
    /// instead of calling the power API.
    /// </summary>
    public Task<bool?> GetAutoOnOffStatusAsync() => DebugTask.ShouldNotBeCalledAsync<bool?>(false);

    public Task<bool> SetAutoOnOffStatusAsync(bool enabled) => DebugTask.ShouldNotBeCalledAsync(false);

    public Task<AutoOnOffTimerValues> GetAutoOnOffTimerAsync(CancellationToken token = default) => DebugTask.ShouldNotBeCalledAsync<AutoOnOffTimerValues>();

    public Task<bool> SetAutoOnOffTimerAsync(AutoOnOffTimerValues value, CancellationToken token = default) => DebugTask.ShouldNotBeCalledAsync(false);

    private void AttachEventHandlers()
    {
        _notificationHandler.OnBattery += OnBatteryChanged;
    }

    private void DetachEventHandlers()
    {
        _notificationHandler.OnBattery -= OnBatteryChanged;
    }

    private void OnBatteryChanged(object sender, NotificationEventArgs<MozartBatteryState> e)
    {
        // Push notifications carry an IsCharging flag rather than a state enum, so the boolean
        // Convert overload is used.
        var batteryResponse = e.Notification;
        var isCharging = batteryResponse.IsCharging;
        var batteryLevel = batteryResponse.BatteryLevel;
        // For example, IsCharging false with 120 playing minutes gives a two-hour remaining time.
        var remainingTime = TimeSpan.FromMinutes(isCharging
            ? batteryResponse.RemainingChargingTimeMinutes
            : batteryResponse.RemainingPlayingTimeMinutes);
        // The null-conditional invoke skips raising the event when no listener is subscribed.
        BatteryChanged?.Invoke(this, new BatteryInfo(batteryLevel, Convert(isCharging), remainingTime));
    }

    private BatteryChargeState Convert(MozartDiagnosticsBatteryValuesState state)
    {
        // Every level state (Full, Medium, Low, VeryLow) counts as Discharging, only Charging maps
        // to Charging, and any other value becomes Unknown.
        return state switch
        {
            MozartDiagnosticsBatteryValuesState.BatteryFull => BatteryChargeState.Discharging,
            MozartDiagnosticsBatteryValuesState.BatteryLow => BatteryChargeState.Discharging,
            MozartDiagnosticsBatteryValuesState.BatteryMedium => BatteryChargeState.Discharging,
            MozartDiagnosticsBatteryValuesState.BatteryVeryLow => BatteryChargeState.Discharging,
            MozartDiagnosticsBatteryValuesState.Charging => BatteryChargeState.Charging,
            _ => BatteryChargeState.Unknown,
        };
    }

    private BatteryChargeState Convert(bool isCharging)
    {
        // This overload has no Unknown case: false always maps to Discharging.
        return isCharging ? BatteryChargeState.Charging : BatteryChargeState.Discharging;
    }
}
