/*
 * Configures the final phase for the shape setup path. Its shape matches FinalizePhase:
 * IsPartOfUserFlow is set, then a "FinalizeShape" component navigates to the product-added screen
 * and a "NavigateHome" component runs the done-navigation task. Only the first component's name
 * differs from FinalizePhase.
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
    public class FinalizeShapeSetupPhase : ProductSetupPhase
    {
        public FinalizeShapeSetupPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) 
            : base(setupTaskFactory)
        {
            IsPartOfUserFlow = true;
            // The navigation method is handed over as a delegate and is only called when the task
            // invokes it.
            var finalizeComponent = new ProductSetupComponent("FinalizeShape")
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToProductAdded));
            Components.Add(finalizeComponent);         
            
            // Registered second, after the product-added navigation component.
            var navigateHomeComponent = new ProductSetupComponent("NavigateHome").AddTask(SetupTaskFactory.CreateDoneNavigationTask());
            Components.Add(navigateHomeComponent);       
        }
    }
}
