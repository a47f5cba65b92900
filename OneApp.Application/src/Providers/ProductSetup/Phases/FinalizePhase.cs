/*
 * Configures the last phase of a product setup. It sets IsPartOfUserFlow and registers two
 * components: "Finalize", which navigates to the product-added screen, and "NavigateHome", which
 * holds the done-navigation task. Neither component is marked to proceed automatically.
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
    public class FinalizePhase : ProductSetupPhase
    {
        public FinalizePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) 
            : base(setupTaskFactory)
        {
            IsPartOfUserFlow = true;
            
            // NavigateToProductAdded is passed as a method group. That creates a delegate, so no
            // navigation happens while the phase is being built.
            var finalizeComponent = new ProductSetupComponent("Finalize")
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToProductAdded));
            Components.Add(finalizeComponent);

            var navigateHomeComponent = new ProductSetupComponent("NavigateHome").AddTask(SetupTaskFactory.CreateDoneNavigationTask());
            Components.Add(navigateHomeComponent);
        }
    }
}
