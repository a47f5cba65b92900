/*
 * Opens the product-orientation screen from settings after a loading task, a settings-origin task
 * and a task that determines the orientation.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.FromSettings;

public class ProductOrientationFromSettingsPhase : ProductSetupPhase
{
    public ProductOrientationFromSettingsPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
    {
        // Only one component is added; the navigation task comes last, after the orientation task.
        var checkProductOrientationComponent = new ProductSetupComponent("checkProductOrientationFromSettingsPhase")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(setupTaskFactory.CreateFromSettingsTask())
            .AddTask(setupTaskFactory.CreateDetermineProductOrientationTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToProductOrientation));
        Components.Add(checkProductOrientationComponent);
    }
}
