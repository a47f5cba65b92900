/*
 * Builds a hotspot-based Wi-Fi setup in five components. It checks for a soft AP setup, fetches
 * the hotspot's Wi-Fi list with any preselected network, shows the Wi-Fi screen, sends the network
 * to the product and searches for the product on the network. Retry targets are taken by index
 * into Components, so they depend on the Add order.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.TVStand
{
    public class HotspotPhase : ProductSetupPhase
    {
        /// <summary>
        /// Passed as the timeout argument of the legacy product search in DiscoverProduct.
        /// WifiPhase passes 15 to the same factory method.
        /// </summary>
        private const int DiscoverOnNetworkTimeout = 120;

        public HotspotPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {

            Components.Add(new ProductSetupComponent("CheckDiscovery")
                .AddTask(SetupTaskFactory.CreateDetermineSoftApSetupTask())
                .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("GetWifi")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateGetHotspotWifiListTask())
                .AddTask(SetupTaskFactory.CreateTryGetPreselectedWifiTask())
                .ComponentCanRetryFrom(Components[0])
                .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("SelectWifi")
                .AddTask(setupTaskFactory.CreateNavigationTask(navigationService.NavigateToWifi))
                .ComponentCanRetryFrom(Components[0]));

            Components.Add(new ProductSetupComponent("SetWifi")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateSetWifiOnProductTask())
                .AutomaticallyProceed()
                .ComponentCanRetryFrom(Components[2]));

            Components.Add(new ProductSetupComponent("DiscoverProduct")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateFindLegacyProductTask(true, DiscoverOnNetworkTimeout))
                .AutomaticallyProceed());
        }
    }
}
