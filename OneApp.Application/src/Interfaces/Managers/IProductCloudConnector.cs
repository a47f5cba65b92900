using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;

namespace OneApp.Application.Interfaces.Managers;

/// <summary>
/// Links products to the cloud and reports their link.
/// </summary>
public interface IProductCloudConnector
{
    /// <summary>
    /// Tries to connect a product to the Transport Cloud. Returns true if the connection is successful or false if the connection fails or times out.
    /// </summary>
    Task<bool> ConnectToCloudAsync(IProduct product);

    /// <summary>
    /// Two status calls share a signature; the names suggest one asks the product itself.
    /// </summary>
    Task<CloudConnectionStatus> GetProductCloudConnectionStatusAsync(IProduct product);

    Task<CloudConnectionStatus> GetCloudConnectionStatusAsync(IProduct product);
}
