/*
 * Builds a setup phase with one component, "navigateToThirdParty". Its only task is a navigation
 * task that wraps the navigation service's third-party speakers setup method.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.ConnectedSpeakers;

public class ThirdPartySpeakersPhase : ProductSetupPhase
{
    public ThirdPartySpeakersPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(
        setupTaskFactory)
    {
        var navigateToThirdPartySpeakers =
            new ProductSetupComponent("navigateToThirdParty")
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToThirdPartySpeakersSetup));

        Components.Add(navigateToThirdPartySpeakers);
    }
}
