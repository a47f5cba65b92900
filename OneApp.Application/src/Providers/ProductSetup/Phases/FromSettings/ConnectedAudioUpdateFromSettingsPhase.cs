/*
 * Runs a software update for a connected-audio product entered from settings, as one component of
 * four tasks: settings origin, update screen, update, finish.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup.Tasks.FromSettingsTasks;

namespace OneApp.Application.Providers.ProductSetup.Phases.FromSettings;

public class ConnectedAudioUpdateFromSettingsPhase : ProductSetupPhase
{
    public ConnectedAudioUpdateFromSettingsPhase(ISetupTaskFactory setupTaskFactory) : base(setupTaskFactory)
    {
        var swUpdateComponent = new ProductSetupComponent("SwUpdate")
            .AddTask(setupTaskFactory.CreateFromSettingsTask())
            .AddTask(SetupTaskFactory.CreateGoToFromSettingsSoftwareUpdateTask())
            .AddTask(SetupTaskFactory.CreateUpdateProductSoftwareTask())
            .AddTask(SetupTaskFactory.CreateFinishSoftwareUpdateTask());
        Components.Add(swUpdateComponent);
    }
}
