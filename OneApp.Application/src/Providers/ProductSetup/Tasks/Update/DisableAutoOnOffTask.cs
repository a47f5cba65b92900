/*
 * For DH14 products running exactly software version 1.0.7, saves the current auto power on/off
 * setting into the setup parameters and then turns it off, so that EnableAutoOnOffTask can later
 * restore it from those same parameters.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update
{
    /// <summary>
    /// Disables auto power on/off for DH14 products.
    /// </summary>
    public class DisableAutoOnOffTask(IAppLoader appLoader) : SetupTask<IProduct>(appLoader)
    {
        protected override async Task OnExecuteAsync(SetupParameters parameters, 
                                               SetupExecutionContext executionContext, 
                                               CancellationToken cancellationToken = default)
        {
            var product = parameters.Product;
            // Without a product there is nothing to change, so the task ends without touching the
            // parameters.
            if (product == null) { return; }

            var shouldDisableAutoOnOff = product.ProductType.Equals(ProductTypeFactory.AllProducts.DH14) && // Only for DH14 products
                                         product.ProductInfo.ProductSoftwareVersion() == new Version(1, 0, 7);

            if (shouldDisableAutoOnOff)
            {
                // A null status is saved as false, so the later restore leaves the feature
                // switched off.
                parameters.PreUpdateAutoOnOffState = await product.Power.GetAutoOnOffStatusAsync() ?? false;
                parameters.ShouldSetAutoOnOffState = true;
                await product.Power.SetAutoOnOffStatusAsync(false);
            }
        }
    }
}
