/*
 * Sets up the tutorial reached from setup. A start component checks the SupportsTutorialFTS
 * capability and then navigates to the tutorial start view, and a second component navigates to
 * the tutorial view.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class ProductTutorialFromSetupPhase : ProductSetupPhase
    {
        public ProductTutorialFromSetupPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            // The lambda reads SetupCapabilities.SupportsTutorialFTS from whatever object the task
            // passes in, and it runs only when the task evaluates it.
            var determineIsTutorialFTSSupportedComponent = new ProductSetupComponent("TutorialStartFTS")
                .AddTask(SetupTaskFactory.CreateCheckCapabilityTask(c => c.SetupCapabilities.SupportsTutorialFTS))
                .AddTask(setupTaskFactory.CreateNavigationTask(navigationService.NavigateToTutorialStartView));
            Components.Add(determineIsTutorialFTSSupportedComponent);

            var navigateToTutorialViewComponent = new ProductSetupComponent("TutorialFTS")
                .AddTask(setupTaskFactory.CreateNavigationTask(navigationService.NavigateToTutorialView));
            Components.Add(navigateToTutorialViewComponent);
        }
    }
}
