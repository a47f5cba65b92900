/*
 * Reads and writes the product's proximity sensor through the proximity API, mapping the API's
 * Disabled flag to and from ProductProximitySensorState. Failed responses are logged as warnings;
 * a failed read returns Unknown and a failed write returns false.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.ProximitySensor;
using OneApp.Logging;
using OneApp.Mozart.Api.Light;

namespace OneApp.Mozart.Managers.Light
{
    internal class MozartProximitySensorManager : IProductProximitySensorManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartProximitySensorManager));
        private readonly MozartProximityApi _proximityApi;

        public MozartProximitySensorManager(MozartProximityApi proximityApi)
        {
            _proximityApi = proximityApi;
        }

        public async Task<ProductProximitySensorState> GetProximitySensorAsync()
        {
            var response = await _proximityApi.GetProximityStatusAsync();

            if (!response.IsSuccessful)
            {
                _logger.Warn("Failed to retrieve proximity sensor settings: " + response.ResponseError?.Message);
                return ProductProximitySensorState.Unknown;
            }

            // Reached only on success; Disabled true maps to Disabled and false to Enabled.
            return response.Result.Disabled ? ProductProximitySensorState.Disabled : ProductProximitySensorState.Enabled;
        }

        public async Task<bool> SetProximitySensorAsync(ProductProximitySensorState state)
        {
            // Any state other than Disabled, including Unknown, is sent as Disabled false, which
            // turns the sensor on.
            var proximitySettings = new MozartProximitySettings { Disabled = state == ProductProximitySensorState.Disabled };
            var response = await _proximityApi.SetProximityStatusAsync(proximitySettings);

            if (!response.IsSuccessful)
            {
                _logger.Warn("Failed to set proximity sensor on the product: " + response.ResponseError?.Message);
                return false;
            }

            return true;
        }
    }
}
