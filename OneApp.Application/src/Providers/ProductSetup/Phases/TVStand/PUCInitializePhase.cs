/*
 * Builds the start of PUC setup in three components. The first shows an intro screen after a
 * should-show task in the same component. The second shows the device screen. The third performs
 * the selection and is the only one marked with AutomaticallyProceed. Both navigation calls are
 * wrapped in lambdas rather than passed as method groups.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.TVStand
{
    public class PUCInitializePhase : ProductSetupPhase
    {
        public PUCInitializePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService)
            : base(setupTaskFactory)
        {
            Components.Add(new ProductSetupComponent("pucIntroComponent")
                .AddTask(SetupTaskFactory.CreateShouldShowPUCIntroTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToPucIntro())));

            Components.Add(new ProductSetupComponent("pucAddDeviceComponent")
                .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToPUCDevices())));

            Components.Add(new ProductSetupComponent("pucPerformSelectionComponent")
                .AddTask(SetupTaskFactory.CreatePerformPucSelectionTask())
                .AutomaticallyProceed());
        }
    }
}
