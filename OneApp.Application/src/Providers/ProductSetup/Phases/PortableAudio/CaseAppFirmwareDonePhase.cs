/*
 * Defines a phase with a single component that holds only the factory's done-settings navigation
 * task.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;

namespace OneApp.Application.Providers.ProductSetup.Phases.PortableAudio;

public class CaseAppFirmwareDonePhase : ProductSetupPhase
{
    public CaseAppFirmwareDonePhase(ISetupTaskFactory setupTaskFactory)
        : base(setupTaskFactory)
    {
        var componentsSettingDone = new ProductSetupComponent("SettingsDone")
            .AddTask(SetupTaskFactory.CreateDoneSettingsNavigationTask());
        Components.Add(componentsSettingDone);
    }
}
