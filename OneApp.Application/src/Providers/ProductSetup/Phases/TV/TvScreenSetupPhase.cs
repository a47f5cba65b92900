/*
 * Guides the TV screen part of setup. A gate component runs the modular TV setup check and starts
 * a loading task. After it come four navigation-only components for initial TV setup, ensuring TV
 * setup, installing the TV app and restarting the TV. The components are added to Components in
 * that order.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.TV;

public class TvScreenSetupPhase : ProductSetupPhase
{
    public TvScreenSetupPhase(
        ISetupTaskFactory setupTaskFactory,
        INavigationService navigationService)
        : base(setupTaskFactory)
    {
        // Two tasks are added here in this order: the setup decision, then the start loading task.
        // The component is the only one in this phase marked with AutomaticallyProceed.
        var shouldContinueFromRemote = new ProductSetupComponent("shouldContinueFromRemote")
            .AddTask(SetupTaskFactory.CreateModularShouldInitTVSetup())
            .AddTask(setupTaskFactory.CreateStartLoadingTask())
            .AutomaticallyProceed();

        // The remaining components each hold a single navigation task built from an
        // INavigationService method group.
        var initialTvSetup = new ProductSetupComponent("initialTvSetup")
           .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToInitialTvSetupView));

        var ensureTvSetup = new ProductSetupComponent("ensureTVSetup")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToEnsureTvSetupView));

        var installTvApp = new ProductSetupComponent("installTvApp")
           .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToInstallTvAppView));

        var restartTV = new ProductSetupComponent("restartTV")
          .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToRestartTvView));

        Components.Add(shouldContinueFromRemote);
        Components.Add(initialTvSetup);
        Components.Add(ensureTvSetup);
        Components.Add(installTvApp);
        Components.Add(restartTV);
    }
}
