/*
 * Maps the product power interface onto a Syrotec portable audio product found by casting
 * PortableProduct. Each device-backed call falls back when the product is absent: null for the
 * status read, false for writes and reboot, FiveSeconds for the timer read. The auto-off timer
 * goes out as seconds through ToSeconds and comes back through Convert. InitAsync does nothing.
 */
using OneApp.SharedPortableAudio.Extensions;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Power;
using OneApp.Utilities;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Syrotec.Managers.Power;

/// <summary>
/// Power manager for Syrotec products; only reboot and automatic on/off are backed by the device,
/// the rest return fixed values through DebugTask.
/// </summary>
public class SyrotecPowerManager : PortableAudioProductManagerBase, IProductPowerManager
{
    public event EventHandler<bool>? OnStandbyChanged;

    public event EventHandler<BatteryInfo>? BatteryChanged;

    private SyrotecPortableAudioProduct? Product => PortableProduct as SyrotecPortableAudioProduct;

    public Task<ProductPowerState> GetPowerStateAsync()
    {
        // Always reports POWERON through DebugTask without asking the device.
        return DebugTask.ShouldNotBeCalledAsync(ProductPowerState.POWERON);
    }

    public Task<bool> EnterStandbyAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> EnterAllStandbyAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public async Task<bool> EnterRebootAsync()
    {
        var deviceInfoApi = Product?.DeviceInfoApi;
        // Short-circuits to false without a call when there is no product or no DeviceInfoApi;
        // otherwise the device's answer is returned.
        return deviceInfoApi is not null && await deviceInfoApi.SetDeviceRebootAsync(CancellationToken.None);
    }

    public Task ActivateSpeakerAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync();
    }

    public Task<int?> GetStandbySettingsAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync((int?)0);
    }

    public Task<bool> SetStandbySettingsAsync(bool value)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool?> GetWirelessChargingEnabledAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync((bool?)false);
    }

    public Task<bool> SetWirelessChargingEnabledAsync(bool enabled)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    /// <summary>
    /// Null here means no product, as distinct from a device answer of false.
    /// </summary>
    public async Task<bool?> GetAutoOnOffStatusAsync()
    {
        if (Product is null)
        {
            return null;
        }

        return await Product.GetAutoOnOffStatusAsync();
    }

    public async Task<bool> SetAutoOnOffStatusAsync(bool enabled)
    {
        if (Product is null)
        {
            return false;
        }

        return await Product.SetAutoOnOffStatusAsync(enabled);
    }

    public async Task<AutoOnOffTimerValues> GetAutoOnOffTimerAsync(CancellationToken token = default)
    {
        if (Product is null)
        {
            // Same fallback that Convert uses for an unknown value.
            return AutoOnOffTimerValues.FiveSeconds;
        }

        var value = await Product.GetAutoOnOffTimerValueAsync(token);
        return Convert(value);
    }
    
    public Task<bool> SetAutoOnOffTimerAsync(AutoOnOffTimerValues value, CancellationToken token = default)
    {
        if (Product is null)
        {
            // The method is not async, so the fallback is wrapped with Task.FromResult.
            return Task.FromResult<bool>(false);
        }

        // Convert expects the device to report these same second counts back, for example 120 read
        // back as TwoMinutes.
        var seconds = value.ToSeconds();
        return Product.SetAutoOnOffTimerValueAsync(seconds, token);
    }

    protected override Task InitAsync()
    {
        return Task.CompletedTask;
    }
    
    /// <summary>
    /// For example, 300 gives FiveMinutes, while an unlisted value such as 45 or 0 falls back to
    /// FiveSeconds.
    /// </summary>
    private AutoOnOffTimerValues Convert(int value)
    {
        return value switch
        {
            5 => AutoOnOffTimerValues.FiveSeconds,
            10 => AutoOnOffTimerValues.TenSeconds,
            15 => AutoOnOffTimerValues.FifteenSeconds,
            30 => AutoOnOffTimerValues.ThirtySeconds,
            60 => AutoOnOffTimerValues.OneMinute,
            120 => AutoOnOffTimerValues.TwoMinutes,
            300 => AutoOnOffTimerValues.FiveMinutes,
            600 => AutoOnOffTimerValues.TenMinutes,
            _ => AutoOnOffTimerValues.FiveSeconds
        };
    }

    /// <summary>
    /// Battery info is not served by this manager and comes back as null through DebugTask.
    /// </summary>
    public Task<BatteryInfo?> GetBatteryInfoAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync((BatteryInfo)null);
    }

    public Task<BatteryHealthInfo?> GetBatteryHealthInfoAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync((BatteryHealthInfo)null);
    }
}
