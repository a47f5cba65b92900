/*
 * Lets the user pick a product colour when entered from settings. One component shows loading,
 * fetches the colour list and opens the colour picker. A second component, marked with
 * AutomaticallyProceed, then sets the chosen colour.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Application.Providers.ProductSetup.Tasks.ColorPicker;
using OneApp.Application.Providers.ProductSetup.Tasks.Setup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases;

public class ColorPickerFromSettingsPhase : ProductSetupPhase
{
    public ColorPickerFromSettingsPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService)
        : base(setupTaskFactory)
    {
        var colorPickerSettings = new ProductSetupComponent("ColorPickerSettings")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateGetColorListTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToColorPicker(true)));
        Components.Add(colorPickerSettings);

        // Unlike the SetColor component in ColorPickerPhase, this one has no start-loading task
        // before the colour is set.
        var setColor = new ProductSetupComponent("SetColor")
            .AddTask(SetupTaskFactory.CreateSetColorTask())
            .AutomaticallyProceed();
        Components.Add(setColor);
    }
}
