using OneApp.Core.Models.Product.Common;
using OneApp.Core.Models.Product.DualMode;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Controls the current dual mode properties on the product
/// </summary>
public interface IProductDualModeManager
{
    /// <summary>
    /// holds the AutoConnectBluetooth value on the product
    /// </summary>
    public ProductProperty<bool> AutoConnectBluetooth { get; }

    /// <summary>
    /// holds the DoNotDisturb value on the product
    /// </summary>
    public ProductProperty<bool> DoNotDisturb { get; }

    /// <summary>
    /// holds the AutoMute value on the product
    /// </summary>
    public ProductProperty<bool> AutoMute { get; }

    /// <summary>
    /// holds the AutoConnectDongle value on the product
    /// </summary>
    public ProductProperty<bool> AutoConnectDongle { get; }

    /// <summary>
    /// Gets the current dual mode options set on the product
    /// </summary>
    /// <returns>DualModeOptions with the current for each option, null if it did not succeed</returns>
    public Task<DualModeOptions> GetOptionsAsync(CancellationToken token = default);
}
