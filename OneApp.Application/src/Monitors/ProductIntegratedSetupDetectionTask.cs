using System;
using OneApp.Application.Interfaces.Providers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Monitors;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Managers;

// ReSharper disable once CheckNamespace
namespace OneApp.Application.Monitors
{
    /// <summary>
    /// Asks the provider to detect integrated setups among the registered products every 30
    /// seconds.
    /// </summary>
    public class ProductIntegratedSetupDetectionTask : IProductMonitorTask
    {
        private readonly IIntegratedSetupInfoProvider _integratedSetupInfoProvider;

        public string Name => "IntegratedSetupDetection";

        public TimeSpan StartupDelay { get; } = TimeSpan.FromSeconds(5);
        public TimeSpan LoopTime { get; } = TimeSpan.FromSeconds(30);

        public ProductIntegratedSetupDetectionTask(IIntegratedSetupInfoProvider integratedSetupInfoProvider)
        {
            _integratedSetupInfoProvider = integratedSetupInfoProvider;
        }

        private IProductList _productList;

        public void Initialize(IProductList productManager, Action rerunCallback)
        {
            _productList = productManager;
        }

        public async Task RunMonitorAsync(System.Threading.CancellationToken token)
        {
            // Wait a little bit to have all products created. As we have no event yet from the IProductList it's hard 
            // to check if the products are created we should really start checking. Waiting seems a reasonable alternative now. 
            await Task.Delay(100);

            // Initialize may not have run yet, or may have been given null; in that case the run
            // does nothing.
            if (_productList is not null)
            {
                await _integratedSetupInfoProvider.CheckIntegratedSetupAsync(_productList);
            }
        }
    }
}
