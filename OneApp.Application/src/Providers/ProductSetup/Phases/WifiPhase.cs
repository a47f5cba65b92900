/*
 * Builds the main Wi-Fi setup as nine components in Add order. They check the discovery method,
 * fetch the Wi-Fi list and any preselected network, show the Wi-Fi screen, send Wi-Fi to the
 * product and check for a wrong password. They then try a hotspot fallback, discover the product
 * after Wi-Fi, check for a failed Wi-Fi attempt and create the product. The Wifi component is the
 * only one without AutomaticallyProceed. Retry targets are looked up by index, so inserting a
 * component earlier shifts them.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class WifiPhase : ProductSetupPhase
    {
        public WifiPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            Components.Add(new ProductSetupComponent("CheckDiscovery")
                .AddTask(SetupTaskFactory.CreateCheckDiscoveryMethodTask())
                .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("SelectWifi")
                .AddTask(SetupTaskFactory.CreateSetupLoadingTask(false))
                .AddTask(SetupTaskFactory.CreateGetWifiListTask())
                .AddTask(SetupTaskFactory.CreateTryGetPreselectedWifiTask())
                .AutomaticallyProceed());

            // Opens with CreateCheckWifiTask, as do SetWifi and DiscoverProduct.
            Components.Add(new ProductSetupComponent("Wifi")
                .AddTask(SetupTaskFactory.CreateCheckWifiTask())
                .AddTask(setupTaskFactory.CreateCheckGoToWifiTask())
                .AddTask(setupTaskFactory.CreateNavigationTask(navigationService.NavigateToWifi)));

            Components.Add(new ProductSetupComponent("SetWifi")
                .AddTask(SetupTaskFactory.CreateCheckWifiTask())
                .AddTask(SetupTaskFactory.CreateSetupLoadingTask(false))
                .AddTask(SetupTaskFactory.CreateSetWifiOnProductTask())
                .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("WrongPassword")
                .AddTask(SetupTaskFactory.CreateCheckWrongPasswordTask())
                .ComponentCanRetryFrom(Components[0])
                .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("WacHotspot")
                .AddTask(SetupTaskFactory.CreateCheckSupportsHotspotTask())
                .AddTask(SetupTaskFactory.CreateSetupLoadingTask(false))
                .AddTask(SetupTaskFactory.CreateGetHotspotFinderTask())
                .AddTask(SetupTaskFactory.CreateFindLegacyProductTask(true, 15))
                .AddTask(SetupTaskFactory.CreateCheckTypeDiscoveryTask())
                .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("DiscoverProduct")
                .AddTask(SetupTaskFactory.CreateCheckWifiTask())
                .AddTask(SetupTaskFactory.CreateDiscoverProductAfterWifiTask())
                .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("DidFailWifi")
                .AddTask(SetupTaskFactory.CreateFailedWifiTask())
                .ComponentCanRetryFrom(Components[0])
                .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("Loading")
                .AddTask(SetupTaskFactory.CreatePopulateConnectedAudioProductTask())
                .AddTask(SetupTaskFactory.CreateCreateProductTask())
                .ComponentCanRetryFrom(Components[1])
                .AutomaticallyProceed());
        }
    }
}
