/*
 * Builds a setup phase with one component, navigateToSearchComponent, whose only task is a
 * navigation task wrapping NavigateToDigitalPowerlinkIdentification. The method group is passed
 * without being called, so no navigation happens while the phase is being built.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.ConnectedSpeakers;

public class DigitalPowerlinkIdentifyPhase : ProductSetupPhase
{
    public DigitalPowerlinkIdentifyPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
    {
        var navigateToSearchComponent = new ProductSetupComponent("navigateToSearchComponent")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToDigitalPowerlinkIdentification));
        Components.Add(navigateToSearchComponent);
    }
}
