/*
 * Downgrades a portable audio product's software from settings in three components. The first
 * decides whether both sides stay on. The second runs the Bluetooth downgrade between opening the
 * update screen and finishing it. The third reconnects after the reboot behind a loading task.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.FromSettings;

public class PortableAudioDowngradeFromSettingsPhase : ProductSetupPhase
{
    public PortableAudioDowngradeFromSettingsPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
    {
        var swDowngradeBothSidesComponent = new ProductSetupComponent("SwDowngradeBothSides")
            .AddTask(SetupTaskFactory.CreateCheckIfBothSidesShouldBeKeptTurnedOnTask());
        Components.Add(swDowngradeBothSidesComponent);

        var swDowngradeBluetoothComponent = new ProductSetupComponent("SwDowngradeBluetooth")
            .AddTask(SetupTaskFactory.CreateGoToFromSettingsSoftwareUpdateTask())
            .AddTask(SetupTaskFactory.CreateDowngradeBluetoothProductSoftwareTask())
            .AddTask(SetupTaskFactory.CreateFinishSoftwareUpdateTask());
        // This is a separate statement because the component must exist before it can be passed to
        // itself; its retry target is the same component, not an earlier one.
        swDowngradeBluetoothComponent.ComponentCanRetryFrom(swDowngradeBluetoothComponent);
        Components.Add(swDowngradeBluetoothComponent);

        var swDowngradeReconnectComponent = new ProductSetupComponent("SwDowngradeReconnect")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateReconnectAfterRebootTask())
            .AutomaticallyProceed();
        // Same self-retry registration as the Bluetooth downgrade component.
        swDowngradeReconnectComponent.ComponentCanRetryFrom(swDowngradeReconnectComponent);
        Components.Add(swDowngradeReconnectComponent);
    }
}
