using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using System;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Controls the Battery on the product
/// </summary>
public interface IProductBatteryManager
{
    /// <summary>
    /// event if the product battery info changes
    /// </summary>
    event EventHandler<ProductBatteryInfo> BatteryChanged;

    /// <summary>
    /// contains the battery info that the product has
    /// </summary>
    ProductBatteryInfo CurrentBatteryInfo { get; }

    /// <summary>
    /// Gets the current baterry info
    /// </summary>
    /// <returns>The result from the product or null if an occured</returns>
    Task<ProductBatteryInfo> GetBatteryInfoAsync();

    /// <summary>
    /// Get the battery health info
    /// </summary>
    /// <returns>The result from the product or null if an occured</returns>
    Task<BatteryHealthInfo> GetBatteryHealthInfoAsync();
}
