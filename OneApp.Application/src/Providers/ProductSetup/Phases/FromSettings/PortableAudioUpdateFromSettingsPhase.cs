/*
 * Updates a portable audio product's software from settings in the same three-component shape as
 * the downgrade phase. The Bluetooth step wraps the update between disabling and re-enabling auto
 * on/off. The phase then reconnects after the reboot behind a loading task.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Update;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.FromSettings;

public class PortableAudioUpdateFromSettingsPhase : ProductSetupPhase
{
    public PortableAudioUpdateFromSettingsPhase(ISetupTaskFactory setupTaskFactory) : base(setupTaskFactory)
    {
        var swUpdateBothSidesComponent = new ProductSetupComponent("SwUpdateBothSides")
            .AddTask(SetupTaskFactory.CreateCheckIfBothSidesShouldBeKeptTurnedOnTask());
        Components.Add(swUpdateBothSidesComponent);

        // Auto on/off is disabled before the update starts and enabled again only after the finish
        // task, so the enable task must stay last.
        var swUpdateBluetoothComponent = new ProductSetupComponent("SwUpdateBluetooth")
            .AddTask(SetupTaskFactory.CreateGoToFromSettingsSoftwareUpdateTask())
            .AddTask(SetupTaskFactory.CreateTask<DisableAutoOnOffTask>())
            .AddTask(SetupTaskFactory.CreateUpdateBluetoothProductSoftwareTask())
            .AddTask(SetupTaskFactory.CreateFinishSoftwareUpdateTask())
            .AddTask(SetupTaskFactory.CreateTask<EnableAutoOnOffTask>());
        // Each of the last two components is registered as its own retry target once it has been
        // created.
        swUpdateBluetoothComponent.ComponentCanRetryFrom(swUpdateBluetoothComponent);
        Components.Add(swUpdateBluetoothComponent);

        var swReconnectComponent = new ProductSetupComponent("SwReconnect")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateReconnectAfterRebootTask())
            .AutomaticallyProceed();
        swReconnectComponent.ComponentCanRetryFrom(swReconnectComponent);
        Components.Add(swReconnectComponent);
    }
}
