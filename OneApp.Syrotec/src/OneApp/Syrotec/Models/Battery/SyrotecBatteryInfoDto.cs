/*
 * Carries one battery reading into SyrotecBatteryInfo.UpdateBatteryInfo; all values are fixed at
 * construction except the charging state, which can be replaced afterwards.
 */
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;

namespace OneApp.Syrotec.Models.Battery;

public class SyrotecBatteryInfoDto
{
    /// <summary>
    /// Leaves every value at its default: percentage 0, no charger, and zero times and limit.
    /// </summary>
    public SyrotecBatteryInfoDto()
    {
    }

    public SyrotecBatteryInfoDto(
        uint percentage,
        BatterySidesEnum side,
        BatteryChargeState chargeState,
        int remainingChargingTimeInMinutesInMinutes,
        int remainingPlayTimeInMinutesInMinutes,
        int chargeLimit,
        bool isChargerConnected)
    {
        Percentage = percentage;
        Side = side;
        ChargingState = chargeState;
        // Times stay as raw minute counts here; SyrotecBatteryInfo converts them to TimeSpan.
        RemainingChargingTimeInMinutes = remainingChargingTimeInMinutesInMinutes;
        RemainingPlayTimeInMinutes = remainingPlayTimeInMinutesInMinutes;
        ChargeLimit = chargeLimit;
        IsChargerConnected = isChargerConnected;
    }

    public uint Percentage { get; }

    public BatterySidesEnum Side { get; }

    public BatteryChargeState ChargingState { get; private set; }

    public int RemainingChargingTimeInMinutes { get; }

    public int RemainingPlayTimeInMinutes { get; }

    public int ChargeLimit { get; }

    public bool IsChargerConnected { get; }

    public void UpdateChargingState(BatteryChargeState chargeState) => ChargingState = chargeState;
}
