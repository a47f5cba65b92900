/*
 * Implements IProductProximitySensorManager with no working behaviour. The getter passes
 * default(ProductProximitySensorState) and the setter passes false to
 * DebugTask.ShouldNotBeCalledAsync, each with its own name via nameof. The setter never reads its
 * state argument.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.ProximitySensor;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable
{
    public class UnavailableProximitySensorManager : IProductProximitySensorManager
    {
        public Task<ProductProximitySensorState> GetProximitySensorAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync(default(ProductProximitySensorState), functionName: nameof(GetProximitySensorAsync));
        }

        public Task<bool> SetProximitySensorAsync(ProductProximitySensorState state)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetProximitySensorAsync));
        }
    }
}
