/*
 * Closes a setup, and the phase is flagged as part of the user flow. It runs a final setup check
 * marked with AutomaticallyProceed, then navigates to the product added screen. Finally it runs an
 * extended warranty check followed by navigation to the extended warranty screen.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Application.Providers.ProductSetup.Tasks.Setup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;

namespace OneApp.Application.Providers.ProductSetup.Phases;

public class DetermineFinalizePhase : ProductSetupPhase
{
    public DetermineFinalizePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
    {
        IsPartOfUserFlow = true;
        var checkComponent = new ProductSetupComponent("checkFinalSetup")
            .AddTask(SetupTaskFactory.CreateCheckFinalSetupTask())
            .AutomaticallyProceed();
        Components.Add(checkComponent);

        var finalizeComponent = new ProductSetupComponent("Finalize")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToProductAdded));
        Components.Add(finalizeComponent);

        // The warranty tasks come from the constructor parameter setupTaskFactory, using the
        // generic CreateTask and a lambda around NavigateToExtendedWarranty, instead of the
        // dedicated factory methods used above.
        var checkExtendedWarranty = new ProductSetupComponent("Check extended warranty")
            .AddTask(setupTaskFactory.CreateTask<CheckExtendedWarrantyTask>())
            .AddTask(setupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToExtendedWarranty()));
        Components.Add(checkExtendedWarranty);
    }
}
