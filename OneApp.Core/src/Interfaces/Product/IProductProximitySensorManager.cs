/*
 * Declares reading and writing a product's proximity sensor, using one state model for both
 * directions.
 */
using OneApp.Core.Models.Product.ProximitySensor;

namespace OneApp.Core.Interfaces.Product;

public interface IProductProximitySensorManager
{
	Task<ProductProximitySensorState> GetProximitySensorAsync();

	Task<bool> SetProximitySensorAsync(ProductProximitySensorState state);

}
