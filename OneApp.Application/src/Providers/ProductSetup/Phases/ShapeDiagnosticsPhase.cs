/*
 * Defines one component that runs the skip-if-shape-already-configured task before navigating to
 * the shape test screen, so the skip check comes first within the component.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class ShapeDiagnosticsPhase : ProductSetupPhase
    {
        public ShapeDiagnosticsPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            var checkShape = new ProductSetupComponent("ShapeDiagnostics")
                .AddTask(SetupTaskFactory.CreateSkipIfShapeAlreadyConfiguredTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToTestShapeConfiguration));
            Components.Add(checkShape);
        }
    }
}
