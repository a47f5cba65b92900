/*
 * Keeps the latest state of one battery, overwritten field by field from a SyrotecBatteryInfoDto,
 * with separate setters for the charge limit and the charging state.
 */
using System;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;

namespace OneApp.Syrotec.Models.Battery;

public class SyrotecBatteryInfo
{
    public uint Percentage { get; private set; }

    public BatterySidesEnum Side { get; private set; }

    /// <summary>
    /// Private so callers read the state only through GetChargingState, which may override it.
    /// </summary>
    private BatteryChargeState ChargingState { get; set; }

    public TimeSpan RemainingChargingTime { get; private set; }

    public TimeSpan RemainingPlayTime { get; private set; }

    public int ChargeLimit { get; private set; }

    public bool IsChargerConnected { get; private set; }

    public void UpdateChargeLimit(int chargeLimit) => ChargeLimit = chargeLimit;

    public void UpdateBatteryInfo(SyrotecBatteryInfoDto batteryInfoDto)
    {
        Percentage = batteryInfoDto.Percentage;
        Side = batteryInfoDto.Side;
        ChargingState = batteryInfoDto.ChargingState;
        // The DTO carries whole minutes, so 90 becomes a TimeSpan of 1 hour 30 minutes.
        RemainingChargingTime = TimeSpan.FromMinutes(batteryInfoDto.RemainingChargingTimeInMinutes);
        RemainingPlayTime = TimeSpan.FromMinutes(batteryInfoDto.RemainingPlayTimeInMinutes);
        ChargeLimit = batteryInfoDto.ChargeLimit;
        IsChargerConnected = batteryInfoDto.IsChargerConnected;
    }

    public void UpdateChargingState(BatteryChargeState chargeState) => ChargingState = chargeState;

    /// <summary>
    /// Workaround: the battery pack does not report when it is charging, so any device
    /// connected to a charger is reported as charging.
    /// </summary>
    public BatteryChargeState GetChargingState()
    {
        // A stored Charging is returned as is; any other stored state reads as Charging when
        // IsChargerConnected is true, and the stored state is returned only when no charger is
        // connected.
        if (ChargingState == BatteryChargeState.Charging)
            return ChargingState;
        return IsChargerConnected ? BatteryChargeState.Charging : ChargingState;
    }
}
