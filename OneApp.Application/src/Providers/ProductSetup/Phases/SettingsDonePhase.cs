/*
 * Defines one component, SettingsDone, whose only task is the factory's done-settings navigation
 * task; no navigation service is taken because that task comes from the factory.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class SettingsDonePhase : ProductSetupPhase
    {
        public SettingsDonePhase(ISetupTaskFactory setupTaskFactory) : base(setupTaskFactory)
        {
            var moveToSettingsComponent = new ProductSetupComponent("SettingsDone")
                .AddTask(SetupTaskFactory.CreateDoneSettingsNavigationTask());
            Components.Add(moveToSettingsComponent);
        }
    }
}
