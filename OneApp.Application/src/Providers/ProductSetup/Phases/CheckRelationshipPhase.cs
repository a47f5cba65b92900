/*
 * Wraps CheckRelationshipTask in a single component marked with AutomaticallyProceed. That task
 * chooses User or Owner mode and writes the choice to the execution context's Mode.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Phases;

public class CheckRelationshipPhase : ProductSetupPhase
{
    public CheckRelationshipPhase(ISetupTaskFactory setupTaskFactory) : base(setupTaskFactory)
    {
        var component = new ProductSetupComponent("CheckRelationship")
            .AddTask(SetupTaskFactory.CreateCheckRelationShipTask())
            .AutomaticallyProceed();
        
        Components.Add(component);
    }
}
