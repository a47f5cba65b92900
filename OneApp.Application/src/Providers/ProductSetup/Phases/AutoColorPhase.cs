/*
 * Sets the product colour automatically through one task in a component marked with
 * AutomaticallyProceed. ColorPickerPhase opens with the same kind of component but adds a
 * start-loading task in front of it.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Application.Providers.ProductSetup.Tasks.ColorPicker;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers.Commands.ProductCommands;

namespace OneApp.Application.Providers.ProductSetup.Phases;

public class AutoColorPhase : ProductSetupPhase
{
    public AutoColorPhase(ISetupTaskFactory setupTaskFactory) : base(setupTaskFactory)
    {
        var autoColorComponent = new ProductSetupComponent("AutoColorPicker")
            .AddTask(SetupTaskFactory.CreateSetColorAutomaticallyTask())
            .AutomaticallyProceed();
        Components.Add(autoColorComponent);
    }
}
