/*
 * Configures the legacy hotspot setup phase as four components registered in order. It checks
 * setup preselection, then searches for a legacy product with the arguments false and 15. Next it
 * checks whether the hotspot is needed and navigates to the connect-to-hotspot screen. Last, it
 * searches again with true and DiscoverOnNetworkTimeout. The final search names the hotspot
 * component as its retry target, so a retry returns to the connect-to-hotspot step and does not
 * repeat the first search.
 */
using OneApp.Core.Interfaces;
using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models;
using OneApp.Application.Models.ProductSetup;
using OneApp.Logging.Interfaces;
using OneApp.Core.Interfaces.ProductSetup;


namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class LegacyConnectToHotspsotSetupPhase : ProductSetupPhase
    {
        /// <summary>
        /// Used only by the search after the hotspot step, in place of the value 15 that the first
        /// search uses.
        /// </summary>
        private const int DiscoverOnNetworkTimeout = 120;
        
        public LegacyConnectToHotspsotSetupPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            var checkDiscoveryComponent = new ProductSetupComponent("CheckDiscovery");
            checkDiscoveryComponent.AddTask(SetupTaskFactory.CreateCheckSetupPreselection())
                .AutomaticallyProceed();
            Components.Add(checkDiscoveryComponent);
            
            var findProductComponent = new ProductSetupComponent("FindProduct")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateFindLegacyProductTask(false, 15))
                .AutomaticallyProceed();
            Components.Add(findProductComponent);

            // The check task comes before the navigation task, so the hotspot check is done before
            // the connect screen is requested.
            var wifiComponent = new ProductSetupComponent("ConnectToWifi")
                .AddTask(SetupTaskFactory.CreateCheckShouldConnectToHotspotTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToConnectToHotspot));
            Components.Add(wifiComponent);
            
            // Both AutomaticallyProceed and ComponentCanRetryFrom return the component, so their
            // order in this chain does not change what gets registered.
            var findProductAfterHotspotComponent = new ProductSetupComponent("FindProductAfterHotspot")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateFindLegacyProductTask(true, DiscoverOnNetworkTimeout))
                .AutomaticallyProceed()
                .ComponentCanRetryFrom(wifiComponent);
            Components.Add(findProductAfterHotspotComponent);
        }
    }
}
