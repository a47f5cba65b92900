using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    /// <summary>
    /// Shows the products the remote can control, then saves the chosen product onto the remote.
    /// </summary>
    public class SetRemotsolleDexPhase : ProductSetupPhase
    {
        public SetRemotsolleDexPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            var setRemoteInformation = new ProductSetupComponent("GetRemotsolleDexPhase")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateRetreivsolleDexsForRemoteTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToSetProductOnRemote));
                Components.Add(setRemoteInformation);

            // Its name comes from nameof(SetRemotsolleDexPhase), which gives the string
            // "SetRemotsolleDexPhase".
            var setRemotsolleDex = new ProductSetupComponent(nameof(SetRemotsolleDexPhase))
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateSetRemotsolleDexTask())
                .ComponentCanRetryFrom(setRemoteInformation)
                .SkipPhaseOnFail()
                .AutomaticallyProceed();
            Components.Add(setRemotsolleDex);
        }
    }
}
