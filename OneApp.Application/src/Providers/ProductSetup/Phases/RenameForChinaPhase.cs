/*
 * Puts the rename screen behind two skip checks. An automatic component starts loading and runs
 * the skip-name task and then the skip-if-not-in-China task; a second component navigates to the
 * friendly-name screen.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class RenameForChinaPhase : ProductSetupPhase
    {
        public RenameForChinaPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            // Both skip tasks share one component in this order, so the name check comes before
            // the region check.
            var shouldSkipComponent = new ProductSetupComponent("CheckSkipName")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateSkipNameTask())
                .AddTask(SetupTaskFactory.CreateSkipIfNotInChinaTask())
                .AutomaticallyProceed();
            Components.Add(shouldSkipComponent);

            var rename = new ProductSetupComponent("Rename")
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToSetProductFriendlyName));
            Components.Add(rename);
        }
    }
}
