/*
 * Restores the auto power on/off setting of a DH14 product to the value that DisableAutoOnOffTask
 * saved in the setup parameters before the update.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update
{
    /// <summary>
    /// Enables auto power on/off for DH14 products.
    /// </summary>
    public class EnableAutoOnOffTask(IAppLoader appLoader) : SetupTask<IProduct>(appLoader)
    {
        protected override async Task OnExecuteAsync(SetupParameters parameters, 
                                               SetupExecutionContext executionContext, 
                                               CancellationToken cancellationToken = default)
        {
            var product = parameters.Product;
            if (product == null) { return; }

            // ShouldSetAutoOnOffState is set by DisableAutoOnOffTask only when it turned the
            // feature off; without it, the user's current setting is left alone.
            var shouldEnableAutoOnOff = product.ProductType.Equals(ProductTypeFactory.AllProducts.DH14) && // Only for DH14 products
                                        parameters.ShouldSetAutoOnOffState;

            if (shouldEnableAutoOnOff)
            {
                // Writes back the saved value, which is false if the earlier read returned null.
                await product.Power.SetAutoOnOffStatusAsync(parameters.PreUpdateAutoOnOffState);
            }
        }
    }
}
