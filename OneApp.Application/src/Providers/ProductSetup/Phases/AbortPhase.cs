/*
 * Builds the abort sequence of product setup. The first component runs two tasks that disconnect
 * BLE, one for portable audio products and one for connected audio products, and is marked with
 * AutomaticallyProceed. A second component then runs the abort setup navigation task.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Application.Providers.ProductSetup.Tasks.Setup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;

namespace OneApp.Application.Providers.ProductSetup.Phases;

public class AbortPhase : ProductSetupPhase
{
    public AbortPhase(ISetupTaskFactory setupTaskFactory) : base(setupTaskFactory)
    {
        var disconnectBleComponent = new ProductSetupComponent("DisconnectBLE")
            .AddTask(SetupTaskFactory.CreateDisconnectBlePortableAudioProductTask())
            .AddTask(setupTaskFactory.CreateDisconnectBleConnectedAudioProductTask())
            .AutomaticallyProceed();
        // The Add calls set the order of the Components list, so the BLE disconnect component sits
        // ahead of AbortExit.
        Components.Add(disconnectBleComponent);

        var abortExitComponent = new ProductSetupComponent("AbortExit")
            .AddTask(SetupTaskFactory.CreateAbortSetupNavigationTask());
        Components.Add(abortExitComponent);
    }
}
