using OneApp.Core.Interfaces;
using OneApp.SharedPlatforms.Interfaces.Ble;

namespace OneApp.SharedPlatforms.Interfaces.Product;

/// <summary>
/// A case product seen over Bluetooth LE, adding only a connected flag to IBleProduct.
/// </summary>
public interface IRalvinexCaseBleProduct : IBleProduct, IFoundProduct
{
    bool IsBleConnected { get; }
}
