/*
 * Defines a one-component phase that shows loading, checks Bluetooth pairing and then navigates to
 * the setup Bluetooth pairing screen.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases;

public class CheckAudioBluetoothPairingPhase : ProductSetupPhase
{
    public CheckAudioBluetoothPairingPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService)
        : base(setupTaskFactory)
    {
        // This component has no AutomaticallyProceed call, so it differs from the
        // loading-and-check components built in most of the other phases.
        var checkPairingComponent = new ProductSetupComponent("PairBluetooth")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateCheckBluetoothPairingTask(false, false, true))
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToSetupBluetoothPairing));
        Components.Add(checkPairingComponent);
    }
}
