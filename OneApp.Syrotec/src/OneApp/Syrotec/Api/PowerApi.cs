/*
 * Reads and writes power and battery settings of a BLE device through one control characteristic.
 * Each read puts a request into an outgoing message, sends it with PerformRequestResponseAsync and
 * maps the protocol response into app models through the Convert overloads. Constructor flags
 * decide whether battery data is queried at all, and whether it comes from a per-side query or
 * from a single-battery query combined with a power-source query. Three cached task fields back
 * the lazy result blocks. Device indications overwrite the cached cable task and raise events, so
 * subscribers and later readers see pushed values without sending another request.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Ble;
using OneApp.Core.Interfaces.Services;
using Polly;
using OneApp.Syrotec.Models.Battery;
using OneApp.Core.Extensions.BleAPI;
using OneApp.SharedPortableAudio.Models.Battery;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Logging;
using System.Linq;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using OneApp.Core.Models.VoiceAssistant;
using PowerCableStatus = OneApp.SharedPortableAudio.Models.Power.PowerCableStatus;
using OneApp.SharedPortableAudio.Models.Api;
using OneApp.SharedPortableAudio.Models.Power;

namespace OneApp.Syrotec.Api;

/// <summary>
/// isBatterySupported gates every battery query made by the public battery readers, and
/// isMultiBatterySupported picks between the per-side query and the single-battery query in
/// GetBatteryLevelsAsync.
/// </summary>
internal class PowerApi(
    BaldwinControlCharacteristic controlCharacteristic,
    ITinyMessengerHub tinyMessengerHub,
    Func<bool> isBleConnectedFunc,
    bool isBatterySupported, bool isMultiBatterySupported)
    : BaldwinApi(tinyMessengerHub, isBleConnectedFunc)
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PowerApi));

    public event EventHandler<PowerCableStatus>? PowerCableStatusChanged;
    /// <summary>
    /// Raised only from incoming battery indications, never from the request/response reads below.
    /// </summary>
    public event EventHandler<SyrotecBatteryInfoDto>? BatteryDataChanged;
    public event EventHandler<BlePowerState>? PowerStatusChanged;

    public bool IsMultiBatterySupported => isMultiBatterySupported;

    /// <summary>
    /// Hands the helper a ref to _powerCableTask so the block can store the fetched task; the
    /// indication handler writes to the same field, so a pushed value replaces the cached fetch.
    /// </summary>
    public LazyResultBlock<PowerCableStatus> CableStatus => this.CreateAndAssignLazyResultBlock(ref _powerCableTask, () => GetPowerSourceAsync(), PowerCableStatusChanged);
    internal LazyResultBlock<AutomaticStandbyStatus> StandbyMode => this.CreateAndAssignLazyResultBlock(ref _standbyModeTask, () => GetPowerStandbyModeAsync(), null);
    /// <summary>
    /// Backed by GetPowerStatusAsync, which sends no request, so this block never reflects a value
    /// read from the device.
    /// </summary>
    public LazyResultBlock<BlePowerState> PowerStatus => this.CreateAndAssignLazyResultBlock(ref _powerStatusTask, () => GetPowerStatusAsync(), PowerStatusChanged);

    /// <summary>
    /// Each field stays null until its block first needs it, then holds the last fetched or pushed
    /// value as a completed or pending task.
    /// </summary>
    private Task<PowerCableStatus>? _powerCableTask;
    private Task<AutomaticStandbyStatus>? _standbyModeTask;
    private Task<BlePowerState>? _powerStatusTask;

    /// <summary>
    /// Returns an empty list when battery support is off, the link is down or any exception occurs;
    /// exceptions are logged, not rethrown. The multi path adds one or two entries, the single path
    /// exactly one.
    /// </summary>
    public async Task<List<SyrotecBatteryInfoDto>> GetBatteryLevelsAsync(CancellationToken token = default)
    {
        var batteryInfos = new List<SyrotecBatteryInfoDto>();
        try
        {
            if (isBatterySupported && IsBleConnected)
            {
                if (isMultiBatterySupported)
                {
                    // Calls the parameterless overload, which may still return an empty list if
                    // the device response was null.
                    var multiBattery = await GetMultiBatteryAsync(token);
                    batteryInfos.AddRange(multiBattery);
                }
                else
                {
                    var singleBattery = await GetSingleBatteryAsync(token);
                    batteryInfos.Add(singleBattery);
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Baldwin Battery Fetch failed by exception");
        }
        return batteryInfos;
    }

    /// <summary>
    /// Sends a battery-level request and then a power-source request in sequence; both must report
    /// success before their data is used, otherwise the fixed fallback at the end is returned.
    /// </summary>
    public async Task<BatteryHealthData> GetBatteryHealthAsync(CancellationToken token = default)
    {
        try
        {
            if (isBatterySupported && IsBleConnected)
            {
                var batterySingleResult = await GetBatteryLevelAsync(controlCharacteristic, token);

                var powerSourceResult = await GetPowerSourceAsync(controlCharacteristic, token);

                if (batterySingleResult.IsSuccess && powerSourceResult.IsSuccess)
                {
                    // Missing response data becomes -1 for health, charging time, cycle count and
                    // playing time, but 0 for percentage.
                    return new BatteryHealthData(batterySingleResult.Data?.stateOfHealth ?? -1,
                        batterySingleResult.Data?.Percentage ?? 0,
                        batterySingleResult.Data?.remainingChargingTime ?? -1,
                        batterySingleResult.Data?.cycleCount ?? -1,
                        batterySingleResult.Data?.remainingPlayingTime ?? -1,
                        this.Convert(powerSourceResult.Data?.powerSource));
                }
                else
                {
                    _logger.Error("Baldwin BatteryHealth Fetch failed");
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Baldwin BatteryHealth Fetch failed by exception");
        }
        // Reached on failure, exception, no battery support or no connection alike, so callers
        // cannot tell these cases apart.
        return new BatteryHealthData(-1, 0, -1, -1, -1, PowerCableStatus.Unknown);
    }

    /// <summary>
    /// Accepts the inclusive range 20 to 100 before anything is sent: 19 returns false with no BLE
    /// traffic, while 20 and 100 are written.
    /// </summary>
    public async Task<bool> SetBatteryLimitAsync(int batteryLimit, CancellationToken token = default)
    {
        const int minLimit = 20;
        const int maxLimit = 100;
        if (batteryLimit < minLimit)
        {
            _logger.Error($"Limit is too low: minLimit={minLimit}, batteryLimit={batteryLimit}");
            return false;
        }
        if (batteryLimit > maxLimit)
        {
            _logger.Error($"Limit is too high: maxLimit={maxLimit}, batteryLimit={batteryLimit}");
            return false;
        }
        var result = await SetBatteryChargeLimitAsync(batteryLimit, controlCharacteristic, token);
        if (!result.IsSuccess)
        {
            _logger.Error("Failed setting battery limit");
        }
        // Success depends only on the response status; the response payload is not inspected.
        return result.IsSuccess;
    }

    #region Indications

    /// <summary>
    /// Claims only messages carrying a power-source or battery-level indication; others are left
    /// for other handlers.
    /// </summary>
    internal protected override bool CanHandleIndication(baldwinToHostMsg message)
    {
        return message.powerSourceInd is not null || message.batteryLevelInd is not null;
    }

    /// <summary>
    /// Power source is checked first, so a message carrying both indications only updates the cable
    /// status and never raises BatteryDataChanged.
    /// </summary>
    protected override Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTime = null)
    {
        if (notificationMessage.powerSourceInd is { } powerSourceNotification)
        {
            var val = Convert(powerSourceNotification.powerSource);
            // Replacing the cached task with a completed one means the next CableStatus read
            // returns the pushed value without a new request.
            _powerCableTask = Task.FromResult(val);
            PowerCableStatusChanged?.Invoke(this, val);
            return Task.FromResult(true);
        }

        if (notificationMessage.batteryLevelInd is { } batteryLevelIndication)
        {
            _logger.Debug(() => $"Batter changed: {batteryLevelIndication.Percentage}% (side={batteryLevelIndication.Side})");
            // Goes through the same CreateBatteryData mapping as polled responses, so pushed and
            // fetched battery data share sentinels and side mapping.
            var acosticBatteryData = ConvertBatteryData(batteryLevelIndication);
            BatteryDataChanged?.Invoke(this, acosticBatteryData);
            return Task.FromResult(true);
        }

        // Returned when neither indication is present; like the other branches, it is an already
        // completed task.
        return Task.CompletedTask;
    }

    #endregion

    #region Write BLE

    /// <summary>
    /// Passes a callback that replaces the cached standby task with the value just written, so
    /// StandbyMode reflects it without rereading the device.
    /// </summary>
    internal Task WriteStandbyModeAsync(AutomaticStandbyStatus standbyStatus, CancellationToken token)
    {
        return this.PerformWriteSafelyAsync(
            () => SetPowerStandbyModeAsync(standbyStatus, controlCharacteristic, token),
            () => { _standbyModeTask = Task.FromResult(standbyStatus); },
            fireAndForget: true,
            writeWithoutResponse: true
            );
    }

    /// <summary>
    /// Sends nothing for this overload; it only logs and completes with false.
    /// </summary>
    internal Task WriteStandbyModeAsync(PowerStatus powerStatus, CancellationToken token)
    {
        _logger.Info("PowerStatus not supported on Baldwin at the moment");
        return Task.FromResult(false);
    }

    #endregion

    #region Private Read BLE

    /// <summary>
    /// Both requests must succeed with non-null data; any miss returns an empty dto rather than
    /// throwing.
    /// </summary>
    private async Task<SyrotecBatteryInfoDto> GetSingleBatteryAsync(CancellationToken token = default)
    {
        var batterySingleResult = await GetBatteryLevelAsync(controlCharacteristic, token);

        var powerSourceResult = await GetPowerSourceAsync(controlCharacteristic, token);

        if (batterySingleResult.IsSuccess && (
            batterySingleResult.Data is not null) &&
            powerSourceResult.IsSuccess &&
            (powerSourceResult.Data is not null))
        {
            var dto = ConvertBatteryData(batterySingleResult.Data);
            var powerState = this.Convert(powerSourceResult.Data.powerSource);
            // The charging state from the battery response is overridden by the power source: a
            // device reporting Charging while running on Battery ends up Discharging, and Unknown
            // maps to NotCharging.
            dto.UpdateChargingState(powerState switch
            {
                PowerCableStatus.Disconnected => BatteryChargeState.Discharging,
                PowerCableStatus.Connected => BatteryChargeState.Charging,
                _ => BatteryChargeState.NotCharging,
            });
            return dto;
        }
        else
        {
            _logger.Error("Baldwin Single Battery Fetch failed");
        }
        return new SyrotecBatteryInfoDto();
    }

    private async Task<List<SyrotecBatteryInfoDto>> GetMultiBatteryAsync(CancellationToken token = default)
    {
        var batteryInfos = new List<SyrotecBatteryInfoDto>();
        // The parameterless overload above shares this name; this call goes to the overload taking
        // the characteristic, which yields null on failure.
        var batteryMultiResult = await GetMultiBatteryAsync(controlCharacteristic, token);

        if (batteryMultiResult is not null)
        {
            // An entry marked SideSingle is taken alone, and any per-side entries in the same
            // response are ignored.
            var leftBatteryInfo = batteryMultiResult.batteryInfoes.FirstOrDefault(x => x.Side is SideT.SideSingle);
            if (leftBatteryInfo is not null)
            {
                var dto = ConvertBatteryData(leftBatteryInfo);
                batteryInfos.Add(dto);
            }
            else
            {
                // Right is added before left; a side missing from the response converts from null
                // into an empty dto, so this branch always yields two entries.
                var rightBatteryInfo = batteryMultiResult.batteryInfoes.FirstOrDefault(x => x.Side is SideT.SideRight);
                var rightDto = ConvertBatteryData(rightBatteryInfo);
                batteryInfos.Add(rightDto);

                var leftBatteryInfo2 = batteryMultiResult.batteryInfoes.FirstOrDefault(x => x.Side is SideT.SideLeft);
                var leftDto = ConvertBatteryData(leftBatteryInfo2);
                batteryInfos.Add(leftDto);
            }
        }
        else
        {
            _logger.Error("Baldwin Battery Fetch failed");
        }

        return batteryInfos;
    }

    internal async Task<bool?> GetAutoOnOffStatusAsync(CancellationToken token = default)
    {
        var response = await controlCharacteristic.PerformRequestResponseAsync(
            msg => { msg.autoOnOffGetReq = new autoOnOffGetReqt(); },
            msg => msg.autoOnOffGetRsp,
            token: token);

        // No response data and StatusNa both give false, so an unavailable status reads as off.
        return response.Data is not null && Convert(response.Data.autoOnOffStatus);
    }

    internal async Task<bool> SetAutoOnOffStatusAsync(bool enabled, CancellationToken token = default)
    {
        var request = new autoOnOffSetReqt
        {
            NewStatus = Convert(enabled)
        };
        // Sends the request with no success callback and true for both trailing flags; only a
        // Success status counts as done.
        var result = await this.PerformWriteSafelyAsync(() =>
            controlCharacteristic.PerformRequestResponseAsync(
                msg => { msg.autoOnOffSetReq = request; },
                msg => msg.autoOnOffSetRsp,
                token: token),
            null, true, true);

        return result.Status is BleApiResponseStatus.Success;
    }

    internal async Task<int> GetAutoOnOffTimerValueAsync(CancellationToken token = default)
    {
        // The request task is started here but awaited inside PerformGetSafelyAsync, which is
        // given 0 as the fallback value.
        var response = controlCharacteristic.PerformRequestResponseAsync(
            msg => { msg.autoOffTimerGetReq = new autoOffTimerGetReqt(); },
            msg => msg.autoOffTimerGetRsp,
            token: token);

        return await this.PerformGetSafelyAsync(response,
            data => (int)data.Duration,
            0,
            "GetAutoOnOffTimerValue");
    }

    internal async Task<bool> SetAutoOnOffTimerValueAsync(int value, CancellationToken token = default)
    {
        // Negative values are clamped before the unsigned cast: -5 is sent as 0 instead of
        // wrapping to a huge uint.
        var duration = value < 0 ? 0 : value;
        var request = new autoOffTimerSetReqt { Duration = (uint)duration };
        var result = await this.PerformWriteSafelyAsync(() =>
            controlCharacteristic.PerformRequestResponseAsync(
                msg => { msg.autoOffTimerSetReq = request; },
                msg => msg.autoOffTimerSetRsp,
                token: token),
            null, true, true);

        return result.Status is BleApiResponseStatus.Success;
    }

    private async Task<PowerCableStatus> GetPowerSourceAsync(CancellationToken token = default)
    {
        var result = GetPowerSourceAsync(controlCharacteristic, token: token);

        // Unknown is the fallback passed in, the same value Convert gives for an unrecognized
        // power source.
        return await this.PerformGetSafelyAsync(result,
            data => Convert(data.powerSource),
            PowerCableStatus.Unknown,
            "Baldwin PowerSource Fetch");
    }

    private Task<BaldwinResponse<batteryChargeLimitSetRspt>> SetBatteryChargeLimitAsync(int limit, BaldwinControlCharacteristic characteristic, CancellationToken token = default)
    {
        return characteristic.PerformRequestResponseAsync(msg =>
        {
            msg.batteryChargeLimitSetReq = new batteryChargeLimitSetReqt { Limit = limit };
        }, msg => msg.batteryChargeLimitSetRsp, token: token);
    }

    private async Task<AutomaticStandbyStatus> GetPowerStandbyModeAsync(CancellationToken token = default)
    {
        var result = GetPowerStandbyModeAsync(controlCharacteristic, token: token);

        // Off is the fallback passed in, while Convert maps an unrecognized mode to Unknown, so
        // the two cases can give different results.
        return await this.PerformGetSafelyAsync(result,
            data => Convert(data.powerMode),
            AutomaticStandbyStatus.Off,
            "Baldwin StandbyMode Fetch");
    }

    /// <summary>
    /// Always yields On without contacting the device, whatever the connection state.
    /// </summary>
    private Task<BlePowerState> GetPowerStatusAsync(CancellationToken token = default)
    {
        try
        {
            return Task.FromResult(BlePowerState.On);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Baldwin Power Status Fetch failed");
        }
        return Task.FromResult(BlePowerState.On);
    }

    private Task<batteryLevelMultiGetRspt> GetMultiBatteryAsync(BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
    {
        // The projection returns the response unchanged and null is the fallback, so callers must
        // check for null rather than for a status.
        return this.PerformGetSafelyAsync(controlCharacteristic.PerformRequestResponseAsync(msg =>
        {
            msg.batteryLevelMultiGetReq = new batteryLevelMultiGetReqt();
        }, msg => msg.batteryLevelMultiGetRsp, token: token), v =>
        {
            return v;
        }, null, nameof(GetMultiBatteryAsync));
    }

    private Task<BaldwinResponse<batteryLevelGetRspt>> GetBatteryLevelAsync(BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
    {
        return controlCharacteristic.PerformRequestResponseAsync(msg =>
        {
            msg.batteryLevelGetReq = new batteryLevelGetReqt();
        }, msg => msg.batteryLevelGetRsp, token: token);
    }

    private Task<BaldwinResponse<powerModeGetRspt>> GetPowerStandbyModeAsync(BaldwinControlCharacteristic characteristic, CancellationToken token = default)
    {
        return characteristic.PerformRequestResponseAsync(msg =>
        {
            msg.powerModeGetReq = new powerModeGetReqt();
        }, msg => msg.powerModeGetRsp, token: token);
    }

    private Task<BaldwinResponse<powerModeSetRspt>> SetPowerStandbyModeAsync(AutomaticStandbyStatus standbyStatus, BaldwinControlCharacteristic characteristic, CancellationToken token = default)
    {
        return characteristic.PerformRequestResponseAsync(msg =>
        {
            // The standby time is always 15 alongside the mode; an Unknown status becomes
            // powerModena here.
            msg.powerModeSetReq = new powerModeSetReqt { powerMode = Convert(standbyStatus), standbyTime = 15 };
        }, msg => msg.powerModeSetRsp, token: token);
    }

    private Task<BaldwinResponse<powerSourceGetRspt>> GetPowerSourceAsync(BaldwinControlCharacteristic characteristic, CancellationToken token = default)
    {
        return characteristic.PerformRequestResponseAsync<powerSourceGetRspt>(msg =>
        {
            msg.powerSourceGetReq = new powerSourceGetReqt();
        }, msg => msg.powerSourceGetRsp, token: token);
    }

    #endregion

    #region MappingFunctions

    private AutomaticStandbyStatus Convert(powerModet status)
    {
        // alwaysOn means standby is Off; only autoStandby maps to Standard.
        return status switch
        {
            powerModet.alwaysOn => AutomaticStandbyStatus.Off,
            powerModet.autoStandby => AutomaticStandbyStatus.Standard,
            _ => AutomaticStandbyStatus.Unknown
        };
    }

    private PowerCableStatus Convert(powerSourcet? powerSource)
    {
        // Takes a nullable value so missing response data maps straight to Unknown.
        return powerSource switch
        {
            powerSourcet.Battery => PowerCableStatus.Disconnected,
            powerSourcet.powerCableConnected => PowerCableStatus.Connected,
            _ => PowerCableStatus.Unknown
        };
    }

    private AutomaticStandbyStatus Convert(powerModeGetRspt resp)
    {
        return Convert(resp.powerMode);
    }

    private powerModet Convert(AutomaticStandbyStatus status)
    {
        // Inverse of the first Convert overload; Unknown and any other status map to powerModena.
        return status switch
        {
            AutomaticStandbyStatus.Standard => powerModet.autoStandby,
            AutomaticStandbyStatus.Off => powerModet.alwaysOn,
            _ => powerModet.powerModena
        };
    }

    /// <summary>
    /// StatusNa and unlisted values collapse to false, matching StatusOff.
    /// </summary>
    private bool Convert(onOffStatust status) => status switch
    {
        onOffStatust.StatusOn => true,
        onOffStatust.StatusOff => false,
        onOffStatust.StatusNa => false,
        _ => false
    };


    private onOffStatust Convert(bool status) =>
        status ? onOffStatust.StatusOn : onOffStatust.StatusOff;


    /// <summary>
    /// SideSingle and any unlisted side map to both.
    /// </summary>
    private BatterySidesEnum Convert(SideT side) => side switch
    {
        SideT.SideLeft => BatterySidesEnum.left,
        SideT.SideRight => BatterySidesEnum.right,
        _ => BatterySidesEnum.both
    };

    /// <summary>
    /// Every value other than Charging is reported as Discharging, with no separate not-charging
    /// state.
    /// </summary>
    private BatteryChargeState Convert(Chargingt chargingState) =>
        chargingState == Chargingt.Charging ? BatteryChargeState.Charging : BatteryChargeState.Discharging;

    /// <summary>
    /// Polled responses and indications expose the same fields, so both overloads feed one shared
    /// builder; null gives an empty dto.
    /// </summary>
    private SyrotecBatteryInfoDto ConvertBatteryData(batteryLevelGetRspt? batteryLevelGetRspt)
    {
        if (batteryLevelGetRspt is null) return new SyrotecBatteryInfoDto();
        return CreateBatteryData(batteryLevelGetRspt.Percentage, batteryLevelGetRspt.Side, batteryLevelGetRspt.Charging, batteryLevelGetRspt.remainingChargingTime, batteryLevelGetRspt.remainingPlayingTime, batteryLevelGetRspt.chargeLimit, batteryLevelGetRspt.isChargerConnected);
    }

    private SyrotecBatteryInfoDto ConvertBatteryData(batteryLevelIndt? batteryLevelIndication)
    {
        if (batteryLevelIndication is null) return new SyrotecBatteryInfoDto();
        return CreateBatteryData(batteryLevelIndication.Percentage, batteryLevelIndication.Side, batteryLevelIndication.Charging, batteryLevelIndication.remainingChargingTime, batteryLevelIndication.remainingPlayingTime, batteryLevelIndication.chargeLimit, batteryLevelIndication.isChargerConnected);
    }

    private SyrotecBatteryInfoDto CreateBatteryData(uint percentage, SideT side, Chargingt chargingState, int remainingChargingTime, int remainingPlayingTime, int chargeLimit, bool isChargerConnected)
    {
        var batterySide = this.Convert(side);
        var charging = this.Convert(chargingState);
        // A non-positive charge limit becomes the -1 sentinel: 0 turns into -1, while 80 stays 80.
        return new SyrotecBatteryInfoDto(percentage, batterySide, charging, remainingChargingTime, remainingPlayingTime, chargeLimit <= 0 ? -1 : chargeLimit, isChargerConnected);
    }

    #endregion
}
