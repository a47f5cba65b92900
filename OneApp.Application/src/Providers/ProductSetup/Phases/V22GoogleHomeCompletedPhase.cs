/*
 * Builds two components. The first sets the product color automatically and is marked with
 * AutomaticallyProceed. The second navigates to the Google Home completed screen and carries no
 * such mark.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class V22GoogleHomeCompletedPhase : ProductSetupPhase
    {
        public V22GoogleHomeCompletedPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService)
            : base(setupTaskFactory)
        {
            Components.Add(new ProductSetupComponent("AutoColorPicker")
                .AddTask(SetupTaskFactory.CreateSetColorAutomaticallyTask())
                .AutomaticallyProceed());          

            Components.Add(new ProductSetupComponent("DirectedFromGoogle")
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToGoogleHomeCompleted)));
        }
    }
}
