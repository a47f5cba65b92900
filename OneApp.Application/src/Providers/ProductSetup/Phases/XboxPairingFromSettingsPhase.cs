/*
 * Builds one component, marked with AutomaticallyProceed, that runs the from-settings task, a
 * setup loading task with false, and a PairXboxTask made through the generic CreateTask. There is
 * no pairing screen before these tasks.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Xbox;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class XboxPairingFromSettingsPhase : ProductSetupPhase
    {
        public XboxPairingFromSettingsPhase(ISetupTaskFactory setupTaskFactory) : base(setupTaskFactory)
        {
            Components.Add(new ProductSetupComponent("Xbox pairing")
                .AddTask(setupTaskFactory.CreateFromSettingsTask())
                .AddTask(setupTaskFactory.CreateSetupLoadingTask(false))
                .AddTask(setupTaskFactory.CreateTask<PairXboxTask>())
                .AutomaticallyProceed());
        }
    }
}
