/*
 * Defines a phase with one component, "DirectedFromGoogle", whose only task navigates to the
 * Google Home completed screen. That component is not marked with AutomaticallyProceed.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;

namespace OneApp.Application.Providers.ProductSetup.Phases;

public class DirectedFromGooglePhase : ProductSetupPhase
{
    public DirectedFromGooglePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
    {
        var navigateToGoogleHomeCompleted = new ProductSetupComponent("DirectedFromGoogle")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToGoogleHomeCompleted));
        Components.Add(navigateToGoogleHomeCompleted);
    }
}
