/*
 * Configures a phase with one component that finds a product by IP address. Its tasks run in a
 * fixed chain: start loading, look up the product by IP, populate a connected audio product,
 * create the product, and run the asset checker. Later tasks in the chain come after the lookup
 * that precedes them. The component retries from itself and is marked to proceed automatically.
 */
using OneApp.Core.Interfaces;
using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models;
using OneApp.Application.Models.ProductSetup;
using OneApp.Logging.Interfaces;
using OneApp.Core.Interfaces.ProductSetup;


namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class FindByIpPhase : ProductSetupPhase
    {
        public FindByIpPhase(ISetupTaskFactory setupTaskFactory) : base(setupTaskFactory)
        {
            // The start-loading task comes from the constructor parameter, and the other tasks
            // come from the inherited SetupTaskFactory property.
            var findProductByIPComponent = new ProductSetupComponent("FindProductByIP")
                .AddTask(setupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateFindProductByIPAddressTask())
                .AddTask(SetupTaskFactory.CreatePopulateConnectedAudioProductTask())
                .AddTask(SetupTaskFactory.CreateCreateProductTask())
                .AddTask(SetupTaskFactory.CreateAssetCheckerTask())
                .AutomaticallyProceed();
            // The retry target is set after the chain is built. It is the component itself, so a
            // retry starts again from the loading task.
            findProductByIPComponent.ComponentCanRetryFrom(findProductByIPComponent);
            Components.Add(findProductByIPComponent);
        }
    }
}
