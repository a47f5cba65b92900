/*
 * Builds one component that starts loading and opens the speaker connection selection view. This
 * is the same screen as the second component of WirelessPowerLinkPhase, but without that phase's
 * determine task and welcome view. The component is not marked with AutomaticallyProceed.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class WirelessPowerLinkFromSettingsPhase : ProductSetupPhase
    {
        public WirelessPowerLinkFromSettingsPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService)
            : base(setupTaskFactory)
        {
            Components.Add(new ProductSetupComponent("changeWirelessPowerLinkSettings")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToSpeakerConnectionSelectionView)));
        }
    }
}
