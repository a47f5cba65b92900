using OneApp.Core.Models.Product.Battery;

namespace OneApp.Core.Models.Product.Power;

/// <summary>
/// The state of one battery: its level, whether it charges, and the times left to play and to
/// charge. The parameterless form is a battery with nothing known.
/// </summary>
public class BatteryInfo : IEquatable<BatteryInfo>
{
    public BatteryInfo()
    {
        ChargeState = BatteryChargeState.Unknown;
    }

    /// <summary>
    /// A fractional percent is rounded to the nearest whole percent; a null state is Unknown.
    /// </summary>
    public BatteryInfo(double? batteryPercent, BatteryChargeState? chargeState, TimeSpan? remainingPlayTime = null, TimeSpan? remainingChargingTime = null, int? chargeLimit = null)
    {
        BatteryLevel = batteryPercent is { } percent ? (int)Math.Round(percent) : null;
        ChargeState = chargeState ?? BatteryChargeState.Unknown;
        RemainingPlayTime = remainingPlayTime;
        RemainingChargingTime = remainingChargingTime;
        ChargeLimit = chargeLimit;
    }

    /// <summary>
    /// Percent from 0 to 100; null when unknown.
    /// </summary>
    public int? BatteryLevel { get; }

    public BatteryChargeState ChargeState { get; }

    public BatteryChargeState ChargingState => ChargeState;

    /// <summary>
    /// The level as shown, e.g. "80%"; empty when unknown.
    /// </summary>
    public string BatteryLevelAsText => BatteryLevel is { } level ? $"{level}%" : string.Empty;

    public TimeSpan? RemainingPlayTime { get; }

    public TimeSpan? RemainingChargingTime { get; }

    public TimeSpan? RemainingTimeLeftUntilEmpty => RemainingPlayTime;

    public int? ChargeLimit { get; }

    public bool Equals(BatteryInfo? other)
    {
        return other is not null
            && BatteryLevel == other.BatteryLevel
            && ChargeState == other.ChargeState
            && RemainingPlayTime == other.RemainingPlayTime
            && RemainingChargingTime == other.RemainingChargingTime
            && ChargeLimit == other.ChargeLimit;
    }

    public override bool Equals(object? obj) => Equals(obj as BatteryInfo);

    public override int GetHashCode() => HashCode.Combine(BatteryLevel, ChargeState, RemainingPlayTime, RemainingChargingTime, ChargeLimit);

    public override string ToString() => $"{BatteryLevel}% {ChargeState}";
}
