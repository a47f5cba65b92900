/*
 * Builds the closing steps of a setup as five components in order. They name the product and add
 * it to the account, place it on a location, show an optional brand protection screen, show the
 * product-added screen, and then run a done navigation. Only the first two components are marked
 * with AutomaticallyProceed. The last three end in navigation tasks.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class StagedAudioFinalizePhase : ProductSetupPhase
    {
        public StagedAudioFinalizePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            Components.Add(new ProductSetupComponent("Finalize")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateSetNameOnProductTask(false))
                .AddTask(SetupTaskFactory.CreateAddToAccountTask())
                .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("addToLocation")
                .AddTask(SetupTaskFactory.CreateSetProductOnLocationTask())
                .AutomaticallyProceed());          

            Components.Add(new ProductSetupComponent("showBrandProtectionComponent")
                .AddTask(SetupTaskFactory.CreateShouldShowBrandProtectionTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToBrandProtectionSupport)));

            Components.Add(new ProductSetupComponent("navigateToComplete")
                    .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToProductAdded)));

            Components.Add(new ProductSetupComponent("NavigateHome")
                .AddTask(SetupTaskFactory.CreateDoneNavigationTask()));
        }
    }
}
