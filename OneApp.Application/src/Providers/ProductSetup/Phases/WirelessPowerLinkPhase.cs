/*
 * Builds two components. The first starts loading, runs the wireless power link determine task and
 * opens the speaker connection welcome view. The second opens the selection view. Neither is
 * marked with AutomaticallyProceed, and neither sets a retry point.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class WirelessPowerLinkPhase : ProductSetupPhase
    {
        public WirelessPowerLinkPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            Components.Add(new ProductSetupComponent("checkWirelessPowerLink")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(setupTaskFactory.CreateDeterminWirelessPowerLinkTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToSpeakerConnectionWelcomeView)));

            Components.Add(new ProductSetupComponent("changeWirelessPowerLinkSettings")
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToSpeakerConnectionSelectionView)));
        }
    }
}
