using OneApp.Core.Interfaces.Product;

namespace OneApp.Core.Interfaces.Setup;

/// <summary>
///   Provides an interface for setup product which is used in different application flows,
///   including manual setup flow.
/// </summary>
public interface ISetupProduct
{
  /// <summary>
  ///   Returns a wifi manager object for the product
  /// </summary>
  IProductWifiManager Wifi { get; }
}
