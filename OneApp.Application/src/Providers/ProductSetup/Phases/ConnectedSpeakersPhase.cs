/*
 * Sets up connected speakers. A component marked with AutomaticallyProceed first starts the
 * WisaPowerLink background search. The next component runs the welcome skip task before navigating
 * to the welcome view. The last component navigates to the connected speakers overview.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;

namespace OneApp.Application.Providers.ProductSetup.Phases;

public class ConnectedSpeakersPhase : ProductSetupPhase
{
    public ConnectedSpeakersPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
    {
        // The Add calls put the background search ahead of both navigation components in the
        // Components list.
        var backgroundSearch = new ProductSetupComponent("startBackgroundSearch")
            .AddTask(SetupTaskFactory.CreateSearchForWisaPowerLinkInBackgroundTask())
            .AutomaticallyProceed();
        Components.Add(backgroundSearch);

        var welcomeViewNavigation = new ProductSetupComponent("welcomeViewComponent")
            .AddTask(SetupTaskFactory.CreateSkipConnectedSpeakerWelcomeComponent())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToConnectedSpeakersWelcomeView));
        Components.Add(welcomeViewNavigation);

        var searchForWisaPowerLinkNavigation = new ProductSetupComponent("searchForWisaPowerLinkComponent")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToConnectedSpeakersOverviewView));
        Components.Add(searchForWisaPowerLinkNavigation);
    }
}
