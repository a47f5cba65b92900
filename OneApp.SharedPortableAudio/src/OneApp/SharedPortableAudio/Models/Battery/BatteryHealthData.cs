/*
 * An immutable set of battery and power readings, all fixed by the constructor and exposed through
 * getters only.
 */
using OneApp.SharedPortableAudio.Models.Power;

namespace OneApp.SharedPortableAudio.Models.Battery
{
    public class BatteryHealthData
    {
        /// <summary>
        /// Values are stored exactly as passed, with no range or unit checks, so callers must
        /// already supply percentages and times on the scale their consumers expect.
        /// </summary>
        public BatteryHealthData(double batteryCapcityPercent, double batterylevelPercent, int remainingChargingTimeMinutes, double cycleCount, int remainingPlayingTime, PowerCableStatus powerCableStatus)
        {
            BatteryCapcityPercent = batteryCapcityPercent;
            BatteryLevelPercent = batterylevelPercent;
            RemainingChargingTimeMinutes = remainingChargingTimeMinutes;
            CycleCount = cycleCount;
            RemainingPlayingTime = remainingPlayingTime;
            PowerCableStatus = powerCableStatus;
        }

        public double BatteryCapcityPercent { get; }

        public double BatteryLevelPercent { get; }

        public int RemainingChargingTimeMinutes { get; }

        /// <summary>
        /// This is a double, so a fractional cycle count passes through unchanged.
        /// </summary>
        public double CycleCount { get; }

        public int RemainingPlayingTime { get; }

        public PowerCableStatus PowerCableStatus { get; }
    }
}
