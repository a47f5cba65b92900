/*
 * Decides whether to run spatial interactions setup and then shows it. An automatic component
 * starts loading and runs the skip task, and a second component navigates to the product info UWB
 * features view.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class SpatialInteractionsSetupPhase : ProductSetupPhase
    {
        public SpatialInteractionsSetupPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            var spatialInteractionsPhaseSkip = new ProductSetupComponent("SpatialInteractionsPhaseSkip")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateSkipSpatialInteractionsSetupTask())
                .AutomaticallyProceed();
            Components.Add(spatialInteractionsPhaseSkip);

            var spatialInteractionsPhase = new ProductSetupComponent("SpatialInteractionsPhase")
                .AddTask(setupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToProductInfoUwbFeatures(true)));
            Components.Add(spatialInteractionsPhase);
        }
    }
}
