/*
 * Configures the first phase of a Mozart sound system setup as six components registered in order.
 * It runs an asset check with loading, then a final UI check, and then a setup preselection check
 * with loading. Power and lights steps follow, each with a single task, and a product search with
 * setup loading comes last. The asset check comes before the preselection check, while
 * HardwareSetupPhase starts with the preselection check. No component sets a retry target.
 */
using OneApp.Core.Interfaces;
using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models;
using OneApp.Application.Models.ProductSetup;
using OneApp.Logging.Interfaces;
using OneApp.Core.Interfaces.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Power;


namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class MozartSoundSystemSetupInitializePhase : ProductSetupPhase
    {
        public MozartSoundSystemSetupInitializePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) 
            : base(setupTaskFactory)
        {
            // This is the first of two components that begin with their own start-loading task.
            var assetCheckComponent = new ProductSetupComponent("AssetCheck")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateAssetCheckerTask())
                .AutomaticallyProceed();
            Components.Add(assetCheckComponent);
            
            var finalUIComponent = new ProductSetupComponent("finalUIComponent")
                .AddTask(SetupTaskFactory.CreateFinalUICheckTask());
            Components.Add(finalUIComponent);
                    
            var discoverComponent = new ProductSetupComponent("CheckDiscovery")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateCheckSetupPreselection())
                .AutomaticallyProceed();
            Components.Add(discoverComponent);

            // The power task is created by type through CreateTask<T>, as in HardwareSetupPhase.
            var powerComponent = new ProductSetupComponent("Power").AddTask(SetupTaskFactory.CreateTask<NavigateToPowerTask>());
            Components.Add(powerComponent);

            var testLightsComponent = new ProductSetupComponent("Lights")
                .AddTask(SetupTaskFactory.CreateLightsTask());
            Components.Add(testLightsComponent);
            
            // This component uses the setup loading task created with true, not the start-loading
            // task used by the earlier components.
            var componentFindProduct = new ProductSetupComponent("FindProduct")
                .AddTask(SetupTaskFactory.CreateSetupLoadingTask(true))
                .AddTask(SetupTaskFactory.CreateFindProductTask())
                .AutomaticallyProceed();
            Components.Add(componentFindProduct);
        }
    }
}
