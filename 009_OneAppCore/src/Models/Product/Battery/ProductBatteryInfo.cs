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
        LeftBatteryInfo = leftBatteryInfo;
    }

    public BatteryInfo? SingleOrRightBatteryInfo { get; }

    /// <summary>
    /// Null for a product with a single battery.
    /// </summary>
    public BatteryInfo? LeftBatteryInfo { get; }

    public override string ToString() => LeftBatteryInfo is null ? $"{SingleOrRightBatteryInfo}" : $"R: {SingleOrRightBatteryInfo} L: {LeftBatteryInfo}";
}
