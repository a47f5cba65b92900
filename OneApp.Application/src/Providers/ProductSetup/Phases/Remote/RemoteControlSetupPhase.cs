/*
 * Pairs a remote control as part of modular setup. It first runs a check that decides whether
 * remote pairing should follow, then uses the same three navigation components as the settings
 * variant. All four components are added to Components in declaration order.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.Remote;

public class RemoteControlSetupPhase : ProductSetupPhase
{
    public RemoteControlSetupPhase(
        ISetupTaskFactory setupTaskFactory,
        INavigationService navigationService)
        : base(setupTaskFactory)
    {
        // This is the only component here with AutomaticallyProceed, and the only one without a
        // navigation task. It is added first, so its check comes before any pairing screen.
        var shouldContinueFromTV = new ProductSetupComponent("shouldContinueFromTV")
            .AddTask(SetupTaskFactory.CreateModularShouldPairRemoteTask())
            .AutomaticallyProceed();

        var tvPairRemote = new ProductSetupComponent("tvPairRemote")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToTvPairRemoteView));
        var pairing = new ProductSetupComponent("intializeRemoteControlPairing")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToAddRemoteControl));
        var pairSuccessful = new ProductSetupComponent("intializeRemoteControlPaired")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToRemoteControlPairing));

        // This is the only difference in the list from RemoteControlSetupFromSettingsPhase:
        // shouldContinueFromTV comes before the shared pairing components.
        Components.Add(shouldContinueFromTV);
        Components.Add(tvPairRemote);
        Components.Add(pairing);
        Components.Add(pairSuccessful);
    }
}
