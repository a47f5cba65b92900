/*
 * Defines a phase with one component whose only task asks whether the shape design step should be
 * skipped; the component is marked with AutomaticallyProceed.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Application.Providers.ProductSetup.Tasks.Setup;

namespace OneApp.Application.Providers.ProductSetup.Phases;

public class AskSkipShapeDesignPhase : ProductSetupPhase
{
    public AskSkipShapeDesignPhase(ISetupTaskFactory setupTaskFactory) : base(setupTaskFactory)
    {
        var askSkipShapeDesignComponent = new ProductSetupComponent("AskToSkipDesignPhase")
            .AddTask(SetupTaskFactory.CreateAskSkipShapeDesignTask())
            .AutomaticallyProceed();
        Components.Add(askSkipShapeDesignComponent);
    }
}
