/*
 * Pairs a remote control when the flow is started from settings. It has three navigation-only
 * components: the TV pair remote view, adding a remote control, and the pairing screen. None of
 * them is marked with AutomaticallyProceed.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.Remote;

public class RemoteControlSetupFromSettingsPhase : ProductSetupPhase
{
    public RemoteControlSetupFromSettingsPhase(
        ISetupTaskFactory setupTaskFactory,
        INavigationService navigationService)
        : base(setupTaskFactory)
    {
        // Each component wraps one INavigationService method group as a navigation task, so the
        // three screens follow one another in the order of the Add calls.
        var tvPairRemote = new ProductSetupComponent("tvPairRemote")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToTvPairRemoteView));
        var pairing = new ProductSetupComponent("intializeRemoteControlPairing")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToAddRemoteControl));
        var pairSuccessful = new ProductSetupComponent("intializeRemoteControlPaired")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToRemoteControlPairing));

        Components.Add(tvPairRemote);
        Components.Add(pairing);
        Components.Add(pairSuccessful);
    }
}
