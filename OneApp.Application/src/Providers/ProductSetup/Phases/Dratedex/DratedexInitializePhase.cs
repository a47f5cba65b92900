/*
 * Builds a phase with one component, "CheckDiscovery", holding the factory's setup-preselection
 * check task and marked with AutomaticallyProceed.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;

#nullable enable

namespace OneApp.Application.Providers.ProductSetup.Phases.Dratedex;

public class DratedexInitializePhase : ProductSetupPhase
{
    public DratedexInitializePhase(ISetupTaskFactory setupTaskFactory) : base(setupTaskFactory)
    {
        var checkDiscovery = new ProductSetupComponent("CheckDiscovery")
            .AddTask(SetupTaskFactory.CreateCheckSetupPreselection()).AutomaticallyProceed();

        Components.Add(checkDiscovery);
    }
}
