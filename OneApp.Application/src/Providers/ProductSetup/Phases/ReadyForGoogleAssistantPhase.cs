/*
 * Adds a capability-gated screen. The first component checks SupportsReadyForGoogleAssistant under
 * PortableAudioCapabilities and is marked AutomaticallyProceed, and the second navigates to the
 * matching view.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Capability;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    /// <summary>
    /// Declared internal, unlike the other phases here, so only code in the same assembly can
    /// construct it.
    /// </summary>
    internal class ReadyForGoogleAssistantPhase : ProductSetupPhase
    {
        public ReadyForGoogleAssistantPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            var checkForCapabilityComponent = new ProductSetupComponent("Check ReadyForGoogleAssistant")
                .AddTask(SetupTaskFactory.CreateCheckCapabilityTask(capability => capability.PortableAudioCapabilities.SupportsReadyForGoogleAssistant))
                .AutomaticallyProceed();
            Components.Add(checkForCapabilityComponent);

            var googleAssistantComponent = new ProductSetupComponent("GoogleAssistant")
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToReadyForGoogleAssistant));
            Components.Add(googleAssistantComponent);
        }
    }
}
