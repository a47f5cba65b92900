/*
 * Runs factory-reset operations on a device. EnterFactoryResetAsync and SetConfiguredFlagAsync
 * both fetch the FactoryReset profile through GetFactoryResetProfileAsync. They then run a modify
 * request built from a different sub-object: FactoryResetInner starts a reset, and
 * FactoryResetConfigurationState marks the device as configured. A missing profile or sub-object,
 * or an unsuccessful or null response, gives false. The product-environment members only delegate
 * to DebugTask.ShouldNotBeCalledAsync.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Types;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Device;
using OneApp.Dratedex.Api.Device.Profiles.FactoryReset;
using OneApp.Dratedex.Api.Device.Profiles.TermsAndConditions;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Utilities;

namespace OneApp.Dratedex.Managers.TroubleShooting
{
    public class DratedexTroubleShootingManager : IProductTroubleShootingManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("DratedexTroubleShootingManager");

        private readonly DeviceApi _deviceApi;

        public DratedexTroubleShootingManager(DeviceApi deviceApi)
        {
            _deviceApi = deviceApi;
        }

        /// <summary>
        /// The profile read catches its own exceptions, but this method has no try/catch, so an
        /// exception from ExecuteAsync here reaches the caller. SetConfiguredFlagAsync catches that
        /// case and returns false.
        /// </summary>
        public async Task<bool> EnterFactoryResetAsync()
        {
            var profile = await GetFactoryResetProfileAsync();
            var request = profile?.FactoryReset?.FactoryResetInner?.BuildModifyRequest();
            if (request is null) return false;
            var res = await request.ExecuteAsync();
            // A null response counts as failure here.
            return res?.IsSuccessful ?? false;
        }

        public async Task<bool> SetConfiguredFlagAsync()
        {
            try
            {

                var profile = await GetFactoryResetProfileAsync();
                var request = profile?.FactoryReset?.FactoryResetConfigurationState?.BuildModifyRequest();
                if (request is null) return false;
                var res = await request.ExecuteAsync();
                return res?.IsSuccessful ?? false;
            }
            catch(Exception e)
            {
                _logger.Warn($"Setting configured state failed {e}");
            }

            return false;
        }

        public Task<ProductEnvironment?> GetProductEnvironmentAsync()
        {
            // null is passed to DebugTask.ShouldNotBeCalledAsync as the value for the nullable
            // environment.
            return DebugTask.ShouldNotBeCalledAsync<ProductEnvironment?>(null);
        }

        public Task<bool> SetProductEnvironmentAsync(ProductEnvironment productEnvironment)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }

        /// <summary>
        /// Returns null on every failure path: no API or request, an unsuccessful response, or an
        /// exception. That is why both callers reach into the result with ?. chains.
        /// </summary>
        private async Task<FactoryResetProfile> GetFactoryResetProfileAsync()
        {
            try
            {
                var request = _deviceApi?.GetFactoryResetProfile();
                if (request is null) return null;
                var response = await request.ExecuteAsync();
                if (!response.IsSuccessful)
                {
                    _logger.Warn($"Failed to get power management profile for product: {_deviceApi}");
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

    }
}
