using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    /// <summary>
    /// Shows the products the remote can control, then saves the chosen product onto the remote.
    /// </summary>
    public class SetRemoteProductPhase : ProductSetupPhase
    {
        public SetRemoteProductPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            var setRemoteInformation = new ProductSetupComponent("GetRemotsolleDexPhase")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateRetreiveProductsForRemoteTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToSetProductOnRemote));
                Components.Add(setRemoteInformation);

            // Its name comes from nameof(SetRemoteProductPhase), which gives the string
            // "SetRemoteProductPhase".
            var setRemoteProduct = new ProductSetupComponent(nameof(SetRemoteProductPhase))
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateSetRemoteProductTask())
                .ComponentCanRetryFrom(setRemoteInformation)
                .SkipPhaseOnFail()
                .AutomaticallyProceed();
            Components.Add(setRemoteProduct);
        }
    }
}
