/*
 * Routes the troubleshooting factory reset to the product's DeviceInfoApi. The configured-flag and
 * environment members return DebugTask.ShouldNotBeCalledAsync results, and initialization finishes
 * immediately.
 */
using System;
using System.Threading.Tasks;
using OneApp.Syrotec.Api;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Utilities;

namespace OneApp.Syrotec.Managers
{
    public class BaldwinTroubleshootManager : PortableAudioProductManagerBase, IProductTroubleShootingManager
    {
        private SyrotecPortableAudioProduct? Product => PortableProduct as SyrotecPortableAudioProduct;
        
        public async Task<bool> EnterFactoryResetAsync()
        {
            DeviceInfoApi? api = Product?.DeviceInfoApi;
            // Short-circuits, so with no Syrotec product or no DeviceInfoApi the reset is never
            // requested and the result is false.
            return api is not null && await api.SetDeviceFactoryResetAsync();
        }

        public Task<bool> SetConfiguredFlagAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<bool>();
        }
        public Task<ProductEnvironment?> GetProductEnvironmentAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<ProductEnvironment?>();
        }

        public Task<bool> SetProductEnvironmentAsync(ProductEnvironment productEnvironment)
        {
            return DebugTask.ShouldNotBeCalledAsync<bool>();
        }

        protected override Task InitAsync()
        {
            // There is nothing to prepare, so an already completed task is returned.
            return Task.FromResult(true);
        }
    }
}
