/*
 * Defines one component whose only task navigates to the tutorial view. This is the same
 * destination as ProductTutorialFromSetupPhase's second component, but without its capability
 * check or start view.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class ProductTutorialPhase : ProductSetupPhase
    {
        public ProductTutorialPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            var tutorial1Component = new ProductSetupComponent("Tutorial")
                .AddTask(setupTaskFactory.CreateNavigationTask(navigationService.NavigateToTutorialView));
            Components.Add(tutorial1Component);
        }
    }
}
