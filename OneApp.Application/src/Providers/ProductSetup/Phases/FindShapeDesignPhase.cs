using OneApp.Core.Interfaces;
using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models;
using OneApp.Application.Models.ProductSetup;
using OneApp.Logging.Interfaces;
using OneApp.Core.Interfaces.ProductSetup;


namespace OneApp.Application.Providers.ProductSetup.Phases
{
    /// <summary>
    /// Configures the phase that finds and checks a shape design, as three components in order.
    /// "InputDesign" sends the user to the find-design view. "FindDesign" loads the design and
    /// shows the confirm view. "ShapeDiagnostics" loads the configuration and opens the test view.
    /// Both later components name "InputDesign" as their retry target, so a retry from either one
    /// goes back to the input step. The skip-if-already-configured task appears in both the first
    /// and the last component.
    /// </summary>
    public class FindShapeDesignPhase : ProductSetupPhase
    {
        public FindShapeDesignPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) 
            : base(setupTaskFactory)
        {
            // The skip check comes before the navigation task, so it is evaluated before the
            // find-design view is requested.
            var inputShapeDesignComponent = new ProductSetupComponent("InputDesign")
                .AddTask(SetupTaskFactory.CreateSkipIfShapeAlreadyConfiguredTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToShapeFindDesignView));
            Components.Add(inputShapeDesignComponent);

            // ComponentCanRetryFrom sits in the middle of the chain. It returns the component, so
            // the navigation task after it is still added to the same component.
            var findShapeDesignComponent = new ProductSetupComponent("FindDesign")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateLoadShapeDesignTask())
                .ComponentCanRetryFrom(inputShapeDesignComponent)
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToShapeConfirmDesignView));
            Components.Add(findShapeDesignComponent);

            // The skip-if-already-configured task comes after the configuration load and before
            // the navigation to the test view.
            var shapeDiagnosticsComponent = new ProductSetupComponent("ShapeDiagnostics")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .ComponentCanRetryFrom(inputShapeDesignComponent)
                .AddTask(SetupTaskFactory.CreateLoadShapeConfigurationTask())
                .AddTask(SetupTaskFactory.CreateSkipIfShapeAlreadyConfiguredTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToTestShapeConfiguration));
            Components.Add(shapeDiagnosticsComponent);
        }
    }
}
