/*
 * Builds the opening of a Bluetooth setup from six components, added in this order: an asset
 * check, a final UI check, a discovery preselection check, navigation to the power setup screen, a
 * lights step and a product search. The asset check, the discovery check and the product search
 * carry AutomaticallyProceed. The final UI, power and lights components do not.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Application.Providers.ProductSetup.Tasks.Setup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;

namespace OneApp.Application.Providers.ProductSetup.Phases;

public class BluetoothInitializePhase : ProductSetupPhase
{
    public BluetoothInitializePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
    {
        var checkAssetsComponent = new ProductSetupComponent("AssetCheck")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateAssetCheckerTask())
            .AutomaticallyProceed();
        Components.Add(checkAssetsComponent);

        var finalUIComponent = new ProductSetupComponent("finalUIComponent")
            .AddTask(SetupTaskFactory.CreateFinalUICheckTask());
        Components.Add(finalUIComponent);

        var checkDiscoveryComponent = new ProductSetupComponent("CheckDiscovery")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateCheckSetupPreselection())
            .AutomaticallyProceed();
        Components.Add(checkDiscoveryComponent);

        var power = new ProductSetupComponent("Power")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToPowerSetup));
        Components.Add(power);

        var lights = new ProductSetupComponent("Lights")
            .AddTask(SetupTaskFactory.CreateLightsTask());
        Components.Add(lights);

        var findProduct = new ProductSetupComponent("FindProduct");
        // findProduct is declared before it is configured because ComponentCanRetryFrom takes the
        // component itself as its argument, and a single chained initializer could not refer to
        // the variable it is assigning.
        findProduct
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateFindProductTask())
            .ComponentCanRetryFrom(findProduct)
            .AutomaticallyProceed();
        Components.Add(findProduct);
    }
}
