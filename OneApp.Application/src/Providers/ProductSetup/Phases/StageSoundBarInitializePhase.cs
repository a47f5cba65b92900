/*
 * Builds three components, added in this order and each marked with AutomaticallyProceed. The
 * first starts loading and runs an asset check, the second checks the setup preselection, and the
 * third runs a setup loading task and then a product search.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class StageSoundBarInitializePhase : ProductSetupPhase
    {
        public StageSoundBarInitializePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            Components.Add(new ProductSetupComponent("AssetCheck")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateAssetCheckerTask())
                .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("CheckDiscovery")
                .AddTask(SetupTaskFactory.CreateCheckSetupPreselection())
                .AutomaticallyProceed());

            // Passes true to CreateSetupLoadingTask, where SpeakerPositionPhase and WifiPhase pass
            // false.
            Components.Add(new ProductSetupComponent("FindProduct")
                .AddTask(SetupTaskFactory.CreateSetupLoadingTask(true))
                .AddTask(SetupTaskFactory.CreateFindProductTask())
                .AutomaticallyProceed());
        }
    }
}
