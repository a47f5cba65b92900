/*
 * Configures the closing phase of a setup. It sets IsPartOfUserFlow and registers one component,
 * "SetupDone", with the done-navigation task as its only task.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.ProductSetup;
using OneApp.Logging.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class DonePhase : ProductSetupPhase
    {
        public DonePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) 
            : base(setupTaskFactory)
        {
            // Set before any component is added, like the other phases in this folder that set
            // this flag.
            IsPartOfUserFlow = true;
            
            var finalizeComponent = new ProductSetupComponent("SetupDone").AddTask(SetupTaskFactory.CreateDoneNavigationTask());
            Components.Add(finalizeComponent);
        }
    }
}
