/*
 * Configures the Mozart software update phase as two components. The first gets information on
 * available updates, decides whether to update and moves to the update step. The second updates
 * the product software and finishes the update. The update component names the first component as
 * its retry target, so a retry repeats the update check before updating again. Neither component
 * has AutomaticallyProceed set.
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
    public class MozartUpdatePhase : ProductSetupPhase
    {
        public MozartUpdatePhase(ISetupTaskFactory setupTaskFactory): base(setupTaskFactory)
        {
            // The three tasks are chained in order, so the update decision comes after the
            // availability information has been fetched.
            var updateComponent = new ProductSetupComponent("GoToMozartSwUpdateIfAny")
                .AddTask(SetupTaskFactory.CreateGetUpdateAvailableInfoTask())
                .AddTask(SetupTaskFactory.CreateShouldPerformSoftwareUpdateTask())
                .AddTask(SetupTaskFactory.CreateGoToSoftwareUpdateTask());
            Components.Add(updateComponent);

            var mozartUpdateComponent = new ProductSetupComponent("MozartSwUpdate")
                .AddTask(SetupTaskFactory.CreateUpdateProductSoftwareTask())
                .AddTask(SetupTaskFactory.CreateFinishSoftwareUpdateTask());
            // The retry target is set after the chain is built and points to the check component,
            // not to this one.
            mozartUpdateComponent.ComponentCanRetryFrom(updateComponent);
            Components.Add(mozartUpdateComponent);
        }
    }
}
