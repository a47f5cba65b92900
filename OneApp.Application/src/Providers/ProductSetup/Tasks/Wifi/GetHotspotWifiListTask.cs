/*
 * Reads the networks the product can see over its Wi-Fi link and removes any whose name is a
 * hotspot name. The rest are stored on the parameters as WirelessNetwork items, strongest signal
 * first. A null or empty result sets an error message instead.
 */
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using static OneApp.Utilities.Factories.SetupErrorMessageFactory;
using OneApp.Strings;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Models.Product;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Wifi
{
    public class GetHotspotWifiListTask: SetupTask<List<WirelessNetwork>>
    {
        #region constructor
        public GetHotspotWifiListTask(IAppLoader appLoader) : base(appLoader)
        {
        }
        #endregion

        protected async override Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            parameters.DiscoveryMethod = DiscoveryMethod.WiFi;

            ProgressMessage = new MessageBlock(FeatureResources.ConnectToWifiStatusLoadingWifiList);

            var list = await parameters.SetupProduct.Wifi.GetWifiListAsync();

            // filter out anything that is a hotspot name
            list = list?.Where(HotspotFilter.IsNotHotspot);

            // A null list from the product and a list that the hotspot filter empties both end in
            // the error branch.
            if (list != null && list.Any())
            {
                // A missing RSSI counts as -120, so readings of -50, -70 and none sort in that
                // order.
                parameters.WifiNetworks = list.Select(w => new WirelessNetwork(w)).OrderByDescending(wifi => wifi.WirelessNetworkItem.Rssi.GetValueOrDefault(-120)).ToList();
            }
            else
            {
                // WifiNetworks is not assigned on this path and keeps whatever value it already
                // had.
                SetErrorMessage(WifiErrorMessagesFactory.ConstructWifiListNotRetrievedMessage(), $"Failed to read the wifi list from product of type {parameters.ProductSetup}");
            }
        }
    }
}
