/*
 * Adapts the product's power API to the troubleshooting interface. Factory reset and environment
 * get/set are forwarded to MozartPowerApi, and each answer is reduced to a success flag or a
 * converted value. The two private Convert overloads translate between the API's environment enum
 * and ProductEnvironment. Each overload maps any value other than Live, Integration and
 * Development to Live.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Mozart.Api;
using OneApp.Utilities;

namespace OneApp.Mozart.Managers
{
    internal class MozartTroubleShootingManager : IProductTroubleShootingManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("MozartTroubleShootingManager");

        private MozartPowerApi _api;

        public MozartTroubleShootingManager(MozartPowerApi powerApi)
        {
            _api = powerApi;
        }

        public async Task<bool> EnterFactoryResetAsync()
        {
            // Success is judged only by the response's IsSuccessful flag; no result payload is
            // read.
            var result = await _api.PerformFactoryReset();
            return result.IsSuccessful;
        }

        public Task<bool> SetConfiguredFlagAsync()
        {
            // No API call is made here. The request is handed to DebugTask.ShouldNotBeCalledAsync
            // with false, a null argument and the method name.
            return DebugTask.ShouldNotBeCalledAsync<bool>(false, null, nameof(SetConfiguredFlagAsync));
        }

        public async Task<ProductEnvironment?> GetProductEnvironmentAsync()
        {
            MozartResponse<MozartProductEnvironment> response = await _api.GetMozartEnvironment();
            // null here means only that the read failed. A successful read never yields null,
            // because Convert falls back to Live for values it does not recognise.
            if (!response.IsSuccessful)
            {
                return null;
            }

            return Convert(response.Result.Environment);
        }

        public async Task<bool> SetProductEnvironmentAsync(ProductEnvironment productEnvironment)
        {
            MozartProductEnvironment env = new MozartProductEnvironment()
            {
                Environment = Convert(productEnvironment)
            };

            MozartResponse<MozartProductEnvironment> response = await _api.SetMozartEnvironment(env);
            return response.IsSuccessful;
        }

        /// <summary>
        /// Unmatched API values fall back to Live. For example, an enum member read from the
        /// product that is not listed here reports as ProductEnvironment.Live.
        /// </summary>
        private ProductEnvironment Convert(MozartProductEnvironmentEnvironment mozartEnvironment) => mozartEnvironment switch
        {
            MozartProductEnvironmentEnvironment.Live => ProductEnvironment.Live,
            MozartProductEnvironmentEnvironment.Integration => ProductEnvironment.Integration,
            MozartProductEnvironmentEnvironment.Development => ProductEnvironment.Development,
            _ => ProductEnvironment.Live,
        };

        private MozartProductEnvironmentEnvironment Convert(ProductEnvironment productEnvironment) => productEnvironment switch
        {
            ProductEnvironment.Live => MozartProductEnvironmentEnvironment.Live,
            ProductEnvironment.Integration => MozartProductEnvironmentEnvironment.Integration,
            ProductEnvironment.Development => MozartProductEnvironmentEnvironment.Development,
            _ => MozartProductEnvironmentEnvironment.Live,
        };
    }
}
