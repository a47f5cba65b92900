/*
 * Runs the software update for connected audio products in two components, neither marked with
 * AutomaticallyProceed. The first shows setup loading, fetches whether an update is available,
 * decides whether one should run and goes to the update. The second updates the product software
 * and then finishes the update.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Application.Providers.ProductSetup.Tasks.Setup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;

namespace OneApp.Application.Providers.ProductSetup.Phases;

public class ConnectedAudioUpdatePhase : ProductSetupPhase
{
    public ConnectedAudioUpdatePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
    {
        var checkComponent = new ProductSetupComponent("CheckAndGoSwUpdate")
            .AddTask(SetupTaskFactory.CreateSetupLoadingTask(false))
            .AddTask(SetupTaskFactory.CreateGetUpdateAvailableInfoTask())
            .AddTask(SetupTaskFactory.CreateShouldPerformSoftwareUpdateTask())
            .AddTask(SetupTaskFactory.CreateGoToSoftwareUpdateTask());

        Components.Add(checkComponent);

        var swUpdateComponent = new ProductSetupComponent("SwUpdate")
            .AddTask(SetupTaskFactory.CreateUpdateProductSoftwareTask())
            .AddTask(SetupTaskFactory.CreateFinishSoftwareUpdateTask());

        Components.Add(swUpdateComponent);
    }
}
