using OneApp.Core.Models.Product.Battery;

namespace OneApp.Core.Models.Product.Power;

/// <summary>
/// How worn a battery is: its capacity left against new, its charge cycles, and its level and
/// times now.
/// </summary>
public class BatteryHealthInfo
{
    public BatteryHealthInfo(double batteryCapacityPercent, double batteryLevelPercent, int remainingChargingTimeMinutes, double cycleCount, int remainingPlayingTime, BatteryChargeState chargeState, string description)
    {
        BatteryCapacityPercent = batteryCapacityPercent;
        BatteryLevelPercent = batteryLevelPercent;
        RemainingChargingTimeMinutes = remainingChargingTimeMinutes;
        CycleCount = cycleCount;
        RemainingPlayingTime = remainingPlayingTime;
        ChargeState = chargeState;
        Description = description;
    }

    public double BatteryCapacityPercent { get; }

    public double BatteryLevelPercent { get; }

    public int RemainingChargingTimeMinutes { get; }

    public double CycleCount { get; }

    public int RemainingPlayingTime { get; }

    public BatteryChargeState ChargeState { get; }

    public string Description { get; }
}
