/*
 * Provides a battery manager for a product that reports no battery. The constructor raises
 * BatteryChanged with both ProductBatteryInfo fields null. The two reads go through
 * DebugTask.ShouldNotBeCalledAsync without a fallback.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableBatteryManager : IProductBatteryManager
{
    public UnavailableBatteryManager()
    {
        BatteryChanged?.Invoke(this, new ProductBatteryInfo(null, null));
    }

    public event EventHandler<ProductBatteryInfo>? BatteryChanged;

    public ProductBatteryInfo CurrentBatteryInfo { get; }

    public Task<ProductBatteryInfo> GetBatteryInfoAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<ProductBatteryInfo>();
    }

    public Task<BatteryHealthInfo?> GetBatteryHealthInfoAsync()
    {
        // The nullable type argument makes the result type match the interface's
        // BatteryHealthInfo?.
        return DebugTask.ShouldNotBeCalledAsync<BatteryHealthInfo?>();
    }
}
