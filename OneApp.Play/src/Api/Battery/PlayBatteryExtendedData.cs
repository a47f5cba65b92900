/*
 * Carries extended battery state set once through the constructor: minutes until empty, minutes
 * until full, charge state and health percentage, none of which can be changed from outside.
 */
using OneApp.Core.Models.Product.Power;

namespace OneApp.Play.Api.Battery;

public class PlayBatteryExtendedData
{
    /// <summary>
    /// NoData (-1) is declared as a sentinel, but the constructor stores whatever values it is
    /// given.
    /// </summary>
    public static readonly int NoData = -1;

    public PlayBatteryExtendedData(int minutesUntilEmpty, int minutesUntilFull,
        BatteryChargeState batteryExtendedChargingState, int batteryHealthInPercent)
    {
        MinutesUntilEmpty = minutesUntilEmpty;
        MinutesUntilFull = minutesUntilFull;
        BatteryExtendedChargingState = batteryExtendedChargingState;
        BatteryHealthInPercent = batteryHealthInPercent;
    }

    public int MinutesUntilEmpty { get; private set; }
    public int MinutesUntilFull { get; private set; }
    public BatteryChargeState BatteryExtendedChargingState { get; private set; }

    public int BatteryHealthInPercent { get; private set; }
}
