/*
 * Reads and sets the product's proximity sensor through the ProximitySensor section of the
 * device's power management profile. Each call fetches the profile fresh, and no state is kept
 * besides the constructor arguments. GetProximitySensorAsync maps the sensor value to
 * ProductProximitySensorState. SetProximitySensorAsync rejects Unknown, maps the requested state
 * back to the device enum with the second Convert overload, and executes a modify request built
 * from the fetched section. Failures come back as Unknown or false rather than as exceptions from
 * the profile fetch.
 */
using System;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Device;
using OneApp.Dratedex.Api.Device.Profiles.Power;
using OneApp.Core.Interfaces.Product;
using OneApp.Logging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ProximitySensor;

namespace OneApp.Dratedex.Managers.Proximity
{
    public class DratedexProximitySensorManager : IProductProximitySensorManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("DratedexProximitySensorManager");

        private readonly DeviceApi _deviceApi;
        private readonly ProductInfo _productInfo;

        public DratedexProximitySensorManager(DeviceApi deviceApi, ProductInfo productInfo)
        {
            _deviceApi = deviceApi;
            _productInfo = productInfo;
        }

        public async Task<ProductProximitySensorState> GetProximitySensorAsync()
        {
            var powerManagementProfile = await GetPowerManagementProfileAsync();
            // Both a failed fetch (null profile) and a profile without a ProximitySensor section
            // end up here as Unknown.
            if (powerManagementProfile?.PowerManagementInfo?.ProximitySensor == null)
            {
                return ProductProximitySensorState.Unknown;
            }

            return Convert(powerManagementProfile.PowerManagementInfo.ProximitySensor.Sensor);
        }

        public async Task<bool> SetProximitySensorAsync(ProductProximitySensorState state)
        {
            // Unknown is turned away before any device request is made. Otherwise Convert would
            // send the device's own Unknown value as a modify request.
            if (state == ProductProximitySensorState.Unknown)
            {
                return false;
            }

            var powerManagementProfile = await GetPowerManagementProfileAsync();

            // A fresh profile is needed because the modify request is built from the
            // ProximitySensor section it returns.
            if (powerManagementProfile?.PowerManagementInfo?.ProximitySensor == null)
            {
                return false;
            }

            // Convert product state to BNR state
            var bnrState = Convert(state);

            // Build the modify request
            var request = powerManagementProfile.PowerManagementInfo
                                                .ProximitySensor
                                                .BuildModifyRequest(bnrState);
            if (request == null)
            {
                return false;
            }

            var response = await request.ExecuteAsync();
            var isSuccessful = response.IsSuccessful;

            if (!isSuccessful)
            {
                _logger.Warn($"Failed to enter {state} on/from product: {_productInfo?.FriendlyName}");
            }

            return isSuccessful;
        }

        /// <summary>
        /// Returns null when _deviceApi or its request is null, when the response is unsuccessful,
        /// or when anything throws. Exceptions are logged and not rethrown.
        /// </summary>
        private async Task<PowerManagementProfile> GetPowerManagementProfileAsync()
        {
            try
            {
                var request = _deviceApi?.GetPowerManagementProfile();
                if (request == null)
                {
                    return null;
                }

                var response = await request.ExecuteAsync();
                if (!response.IsSuccessful)
                {
                    _logger.Warn($"Failed to get power management profile for product: {_productInfo?.FriendlyName}");
                    return null;
                }

                return response.Body();
            }
            catch (Exception e)
            {
                _logger.Warn(e, "Failed to get power profile");
                return null;
            }
        }

        /// <summary>
        /// The two Convert overloads are picked by parameter type. Here the device state maps to
        /// the product state, and unlisted values become Unknown.
        /// </summary>
        private ProductProximitySensorState Convert(ProximitySensorState bnrSensorState)
        {
            switch (bnrSensorState)
            {
                case ProximitySensorState.Off:
                    return ProductProximitySensorState.Off;
                case ProximitySensorState.On:
                    return ProductProximitySensorState.On;
                case ProximitySensorState.Unknown:
                    return ProductProximitySensorState.Unknown;
                default:
                    return ProductProximitySensorState.Unknown;
            }
        }

        /// <summary>
        /// Maps a product state to the device enum. Unlisted values map to the device's Unknown,
        /// though SetProximitySensorAsync never passes Unknown in.
        /// </summary>
        private ProximitySensorState Convert(ProductProximitySensorState bnrSensorState)
        {
            switch (bnrSensorState)
            {
                case ProductProximitySensorState.Off:
                    return ProximitySensorState.Off;
                case ProductProximitySensorState.On:
                    return ProximitySensorState.On;
                case ProductProximitySensorState.Unknown:
                    return ProximitySensorState.Unknown;
                default:
                    return ProximitySensorState.Unknown;
            }
        }
    }
}
