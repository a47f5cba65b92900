/*
 * Builds a single-component phase whose one task comes from CreatePUCDoneTask, without
 * AutomaticallyProceed.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.TVStand
{
    public class PUCDonePhase : ProductSetupPhase
    {
        public PUCDonePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService)
            : base(setupTaskFactory)
        {
            Components.Add(new ProductSetupComponent("pucDoneComponent").AddTask(setupTaskFactory.CreatePUCDoneTask()));
        }
    }
}
