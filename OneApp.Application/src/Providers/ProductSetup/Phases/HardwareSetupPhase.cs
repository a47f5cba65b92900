/*
 * Configures the hardware setup phase as four components registered in order. The first checks
 * setup preselection and is marked to proceed automatically. The others hold a final UI check, the
 * power step and the lights step, each with a single task. The power task is created through the
 * generic CreateTask method, while the other tasks use named factory methods. No retry target is
 * set on any component.
 */
using OneApp.Core.Interfaces;
using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Logging.Interfaces;
using OneApp.Core.Interfaces.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Power;


namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class HardwareSetupPhase : ProductSetupPhase
    {
        public HardwareSetupPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            var checkDiscoveryComponent = new ProductSetupComponent("CheckDiscovery");
            // This is the only component in the phase that calls AutomaticallyProceed.
            checkDiscoveryComponent.AddTask(SetupTaskFactory.CreateCheckSetupPreselection())
                .AutomaticallyProceed();
            Components.Add(checkDiscoveryComponent);

            var finalUIComponent = new ProductSetupComponent("finalUIComponent")
                .AddTask(SetupTaskFactory.CreateFinalUICheckTask());
            Components.Add(finalUIComponent);

            // NavigateToPowerTask is created by type through CreateTask<T>.
            var powerComponent = new ProductSetupComponent("Power")
                .AddTask(SetupTaskFactory.CreateTask<NavigateToPowerTask>());
            Components.Add(powerComponent);

            var testLightsComponent = new ProductSetupComponent("Lights")
                .AddTask(SetupTaskFactory.CreateLightsTask());
            Components.Add(testLightsComponent);
        }
    }
}
