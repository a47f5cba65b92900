/*
 * Builds a shorter Wi-Fi setup in five components. The first begins its discovery check with a
 * skip-if-not-in-China task. The rest fetch the Wi-Fi list with any preselected network, show the
 * Wi-Fi screen, send Wi-Fi to the product and discover the product afterwards. Unlike WifiPhase,
 * it has no wrong-password, hotspot, failure or product creation components.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class WifiPhaseForChina : ProductSetupPhase
    {
        public WifiPhaseForChina(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            Components.Add(new ProductSetupComponent("CheckDiscovery")
                .AddTask(SetupTaskFactory.CreateSkipIfNotInChinaTask())
                .AddTask(SetupTaskFactory.CreateCheckDiscoveryMethodTask())
                .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("SelectWifi")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateGetWifiListTask())
                .AddTask(SetupTaskFactory.CreateTryGetPreselectedWifiTask())
                .ComponentCanRetryFrom(Components[0])
                .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("Wifi")
                .AddTask(setupTaskFactory.CreateNavigationTask(navigationService.NavigateToWifi))
                .ComponentCanRetryFrom(Components[0]));

            Components.Add(new ProductSetupComponent("SetWifi")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateSetWifiOnProductTask())
                .AutomaticallyProceed());

            Components.Add(new ProductSetupComponent("DiscoverProduct")
                .AddTask(SetupTaskFactory.CreateDiscoverProductAfterWifiTask())
                .ComponentCanRetryFrom(Components[1])
                .AutomaticallyProceed());
        }
    }
}
