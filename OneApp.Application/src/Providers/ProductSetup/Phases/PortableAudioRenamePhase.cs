/*
 * Defines one component named RenameBluetooth that runs the skip-name task and then navigates to
 * the product friendly-name screen.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class PortableAudioRenamePhase : ProductSetupPhase
    {
        public PortableAudioRenamePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            // The method group becomes a delegate bound to navigationService, so nothing navigates
            // until the navigation task invokes it.
            var rename = new ProductSetupComponent("RenameBluetooth")
                .AddTask(SetupTaskFactory.CreateSkipNameTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToSetProductFriendlyName));
            Components.Add(rename);
        }
    }
}
