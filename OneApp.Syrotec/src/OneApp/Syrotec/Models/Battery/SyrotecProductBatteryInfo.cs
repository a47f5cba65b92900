/*
 * Holds one SyrotecBatteryInfo per battery side. An entry is created the first time a side is
 * reported and is updated in place afterwards, so repeated reports for the same side never add
 * duplicates.
 */
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;

namespace OneApp.Syrotec.Models.Battery;

public class SyrotecProductBatteryInfo
{
    public List<SyrotecBatteryInfo> Batteries { get; } = [];

    /// <summary>
    /// Takes the first battery whose limit is in 1..100; for example, limits 0 and 80 give 80, and
    /// no such battery gives -1.
    /// </summary>
    public int ChargeLimitFromLeader => Batteries.FirstOrDefault(x => x.ChargeLimit > 0 && x.ChargeLimit <= 100)?.ChargeLimit ?? -1;

    public bool HasLeftOrRightBatteries => Batteries.Any(x => x.Side == BatterySidesEnum.Left || x.Side == BatterySidesEnum.Right);

    public void UpdateListOfBatteryData(List<SyrotecBatteryInfoDto> batteryInfos)
    {
        foreach (var batteryInfo in batteryInfos)
        {
            UpdateBatteryData(batteryInfo);
        }
    }

    public void UpdateBatteryData(SyrotecBatteryInfoDto batteryInfoDto)
    {
        var batteryInfo = GetOrCreateBatteryData(batteryInfoDto.Side);
        batteryInfo.UpdateBatteryInfo(batteryInfoDto);
    }

    public void UpdateChargingStateForSingleBattery(BatteryChargeState chargeState)
    {
        // Only the entry with side Unknown is changed; if there is no such entry, the call does
        // nothing.
        var batteryInfo = Batteries.FirstOrDefault(x => x.Side == BatterySidesEnum.Unknown);
        batteryInfo?.UpdateChargingState(chargeState);
    }

    private SyrotecBatteryInfo GetOrCreateBatteryData(BatterySidesEnum side)
    {
        var batteryInfo = Batteries.FirstOrDefault(x => x.Side == side);
        if (batteryInfo is null)
        {
            batteryInfo = new SyrotecBatteryInfo();
            Batteries.Add(batteryInfo);
        }

        return batteryInfo;
    }
}
