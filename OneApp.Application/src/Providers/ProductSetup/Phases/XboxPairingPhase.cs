/*
 * Builds Xbox pairing in three components. The first runs a pairing check and is marked with
 * AutomaticallyProceed. The second shows the Xbox pairing screen. The third runs a setup loading
 * task and then PairXboxTask. Both task classes are created through the generic CreateTask rather
 * than named factory methods.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Xbox;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class XboxPairingPhase : ProductSetupPhase
    {
        public XboxPairingPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            Components.Add(new ProductSetupComponent("Check xbox pairing")
               .AddTask(setupTaskFactory.CreateTask<CheckXboxPairingTask>())
               .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("Xbox start pairing")
                .AddTask(setupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToXboxPairingView())));             

            Components.Add(new ProductSetupComponent("Xbox pairing")
                .AddTask(setupTaskFactory.CreateSetupLoadingTask(false))
                .AddTask(setupTaskFactory.CreateTask<PairXboxTask>())
                .AutomaticallyProceed()
                .ComponentCanRetryFrom(Components[1]));
        }
    }
}
