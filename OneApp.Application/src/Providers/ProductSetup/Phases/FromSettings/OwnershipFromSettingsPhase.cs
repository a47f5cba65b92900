/*
 * Checks product ownership from settings and then cleans up ownership state, as two components
 * added in that order; the check component ends by opening the proof-of-ownership screen.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.SingleOwner;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.FromSettings;
public class OwnershipFromSettingsPhase : ProductSetupPhase
{
    public OwnershipFromSettingsPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
    {
        var checkSingleOwner = new ProductSetupComponent("CheckOwnership")
            .AddTask(setupTaskFactory.CreateTask<CheckOwnershipTask>())
            .AddTask(setupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToProofOfOwnership(false)));
        Components.Add(checkSingleOwner);

        var cleanUpSingleOwner = new ProductSetupComponent("CleanUpOwnership")
            .AddTask(setupTaskFactory.CreateTask<CleanUpOwnershipTask>())
            .AutomaticallyProceed();
        Components.Add(cleanUpSingleOwner);
    }
}
