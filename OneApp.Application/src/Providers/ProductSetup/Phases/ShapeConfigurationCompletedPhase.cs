/*
 * Defines one automatic component that starts loading and then runs the
 * shape-configuration-completed task. No navigation service is taken because no task here
 * navigates.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Shape;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class ShapeConfigurationCompletedPhase : ProductSetupPhase
    {
        public ShapeConfigurationCompletedPhase(ISetupTaskFactory setupTaskFactory) : base(setupTaskFactory)
        {
            var shapeConfigured = new ProductSetupComponent("ShapeConfigurationCompleted")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(setupTaskFactory.CreateShapeConfigurationCompletedTask())
                .AutomaticallyProceed();
            Components.Add(shapeConfigured);
        }
    }
}
