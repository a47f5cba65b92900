using OneApp.Core.Interfaces.Product;

namespace OneApp.Core.Models.Earbuds;

public static class ProductBatteryManagerExtensions
{
    /// <summary>
    /// Which earbuds the product's current battery report shows connected; None without a report.
    /// </summary>
    public static EarbudsConnectionTypes GetEarbudConnectionType(this IProductBatteryManager? batteryManager) =>
        batteryManager?.CurrentBatteryInfo?.GetEarbudConnectionType() ?? EarbudsConnectionTypes.None;
}
