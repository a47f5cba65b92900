/*
 * Builds the Google Cast part of setup from five components, added in this order: a skip check
 * behind a loading task, navigation to the Google Cast screen, a skip-cast check, navigation to
 * the Cast learn screen, and navigation to the Cast-enabled apps screen. Only the two check
 * components carry AutomaticallyProceed; the three navigation components do not.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Application.Providers.ProductSetup.Tasks.Setup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers.Commands.ProductCommands;
using OneApp.Core.Managers.Commands.ProductCommands;

namespace OneApp.Application.Providers.ProductSetup.Phases;

public class ChromecastPhase : ProductSetupPhase
{
    public ChromecastPhase(
        ISetupTaskFactory setupTaskFactory,
        INavigationService navigationService) : base(setupTaskFactory)
    {
        var chromecastSkip = new ProductSetupComponent("ChromecastSkip")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateCheckIfCastShouldBeRunTask())
            .AutomaticallyProceed();
        Components.Add(chromecastSkip);

        var chromecast = new ProductSetupComponent("Chromecast")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToGoogleCast));
        Components.Add(chromecast);

        var checkSkipCast = new ProductSetupComponent("CheckSkipCast")
            .AddTask(SetupTaskFactory.CreateCheckSkipCastTask())
            .AutomaticallyProceed();
        Components.Add(checkSkipCast);

        var chromecastLearn = new ProductSetupComponent("ChromecastLearn")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToGoogleCastLearn));
        Components.Add(chromecastLearn);

        // Accepting the Chromecast terms follows the apps navigation task inside this component,
        // which makes it the last task of the phase.
        var chromecastApps = new ProductSetupComponent("ChromecastApps")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToGoogleCastEnabledApps))
            .AddTask(SetupTaskFactory.CreateAcceptChromecastTermsTask());
            
        Components.Add(chromecastApps);
    }
}
