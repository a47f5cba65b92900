/*
 * Builds the colour step of setup from three components, added in order: an automatic colour
 * attempt, a manual picker that loads the colour list and opens the colour picker, and a component
 * that applies the colour. Each of the three starts with a loading task. The first and last carry
 * AutomaticallyProceed, but the picker does not.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Application.Providers.ProductSetup.Tasks.ColorPicker;
using OneApp.Application.Providers.ProductSetup.Tasks.Setup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers.Commands.ProductCommands;

namespace OneApp.Application.Providers.ProductSetup.Phases;

public class ColorPickerPhase : ProductSetupPhase
{
    public ColorPickerPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService)
        : base(setupTaskFactory)
    {
        var autoColorComponent = new ProductSetupComponent("AutoColorPicker")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateSetColorAutomaticallyTask())
            .AutomaticallyProceed();
        Components.Add(autoColorComponent);

        // NavigateToColorPicker is wrapped in a lambda because it needs the argument true, which a
        // bare method group passed to CreateNavigationTask could not supply.
        var colorPicker = new ProductSetupComponent("ColorPicker")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateGetColorListTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToColorPicker(true)));
        Components.Add(colorPicker);

        var setColor = new ProductSetupComponent("SetColor")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateSetColorTask())
            .AutomaticallyProceed();
        Components.Add(setColor);
    }
}
