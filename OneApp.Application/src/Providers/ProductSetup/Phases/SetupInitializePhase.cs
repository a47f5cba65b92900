/*
 * Prepares setup in six components, added in this order: asset check, final UI check, setup
 * preselection check, power, lights and product search. The asset check, preselection check and
 * product search are marked AutomaticallyProceed, and the other three are not.
 * CreateSetupLoadingTask opens both the first and last components, with false for the first and
 * true for the last.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Initialize;
using OneApp.Application.Providers.ProductSetup.Tasks.Power;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class SetupInitializePhase : ProductSetupPhase
    {
        public SetupInitializePhase(ISetupTaskFactory setupTaskFactory) : base(setupTaskFactory)
        {
            var assetChecker = new ProductSetupComponent("AssetCheck")
                .AddTask(SetupTaskFactory.CreateSetupLoadingTask(false))
                .AddTask(SetupTaskFactory.CreateAssetCheckerTask())
                .AutomaticallyProceed();
            Components.Add(assetChecker);
                
            // nameof gives this component the name "finalUIComponent".
            ProductSetupComponent finalUIComponent = new ProductSetupComponent(nameof(finalUIComponent))
                .AddTask(SetupTaskFactory.CreateFinalUICheckTask());
            Components.Add(finalUIComponent);
            
            var discoverFollowupProduct = new ProductSetupComponent("CheckDiscovery")
                .AddTask(SetupTaskFactory.CreateCheckSetupPreselection())
                .AutomaticallyProceed();
            Components.Add(discoverFollowupProduct);
                
            // Built through the generic CreateTask<NavigateToPowerTask>() rather than a dedicated
            // factory method, unlike every other task in this phase.
            var waitForPower = new ProductSetupComponent("Power")
                .AddTask(SetupTaskFactory.CreateTask<NavigateToPowerTask>());
            Components.Add(waitForPower);
                
            var waitForLights = new ProductSetupComponent("Lights")
                .AddTask(SetupTaskFactory.CreateLightsTask());
            Components.Add(waitForLights);

            // Passes true to the loading task, whereas the asset check passed false.
            var findProduct = new ProductSetupComponent("FindProduct")
                .AddTask(SetupTaskFactory.CreateSetupLoadingTask(true))
                .AddTask(SetupTaskFactory.CreateFindProductTask())
                .AutomaticallyProceed();
            Components.Add(findProduct);
        }
    }
}
