using OneApp.Core.Models.Earbuds;
using OneApp.Core.Models.Product.Power;

namespace OneApp.Core.Models.Product.Battery;

/// <summary>
/// The batteries of a product: one for a single product, right and left for earbuds.
/// </summary>
public class ProductBatteryInfo
{
    public ProductBatteryInfo(BatteryInfo? singleOrRightBatteryInfo, BatteryInfo? leftBatteryInfo = null)
    {
        SingleOrRightBatteryInfo = singleOrRightBatteryInfo;
        // A side given with no data (a negative level, as a single Play speaker's left) is no battery.
        LeftBatteryInfo = leftBatteryInfo?.BatteryLevel < 0 ? null : leftBatteryInfo;
    }

    public BatteryInfo? SingleOrRightBatteryInfo { get; }

    /// <summary>
    /// Null for a product with a single battery.
    /// </summary>
    public BatteryInfo? LeftBatteryInfo { get; }

    /// <summary>
    /// The charge limit the product reports with its (single or right) battery.
    /// </summary>
    public int? ChargeLimit => SingleOrRightBatteryInfo?.ChargeLimit;

    /// <summary>
    /// Which earbuds report a charge: both sides, one side, or none. A battery counts only with a
    /// level above zero.
    /// </summary>
    public EarbudsConnectionTypes GetEarbudConnectionType()
    {
        var right = SingleOrRightBatteryInfo?.BatteryLevel > 0;
        var left = LeftBatteryInfo?.BatteryLevel > 0;
        return (left, right) switch
        {
            (true, true) => EarbudsConnectionTypes.Both,
            (true, false) => EarbudsConnectionTypes.Left,
            (false, true) => EarbudsConnectionTypes.Right,
            _ => EarbudsConnectionTypes.None
        };
    }

    public override string ToString() => LeftBatteryInfo is null ? $"{SingleOrRightBatteryInfo}" : $"R: {SingleOrRightBatteryInfo} L: {LeftBatteryInfo}";
}
