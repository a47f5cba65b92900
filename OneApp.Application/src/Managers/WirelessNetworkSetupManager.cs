/*
 * Lists the Wi-Fi networks a product can see and sends it the credentials for a chosen network,
 * returning an empty list or false at once when signed into the demo account. Products whose type
 * supports BNR and equals JalnoRoEssence go through the BNR protocol API. They read the network
 * settings profile first, then query networks or set credentials and the active network with
 * bounded retry loops. All other products go through SettingsOnlyProductApi, which is built from
 * the injected HTTP client factory and receives the caller's retry count when listing networks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Dratedex.Api;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Device.Profiles.Network;
using OneApp.Dratedex.Helpers.Security;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.Wifi;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Http;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SettingsOnly.Models;
using System;
using OneApp.Application.Factories;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Managers
{
    /// <inheritdoc />
    public class WirelessNetworkSetupManager : IWirelessNetworkSetupManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(WirelessNetworkSetupManager));

        /// <summary>
        /// Number of attempts shared by the active-network loop and the credential loop on the BNR
        /// path.
        /// </summary>
        private const int SetWifiCredentialsRetryCount = 3;

        private readonly IProductSecurity _productSecurity;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IApplicationEvents _applicationEvents;

        /// <summary>
        /// The WirelessNetworkSetupManager constructor
        /// </summary>
        public WirelessNetworkSetupManager(IProductSecurity productSecurity, IHttpClientFactory httpClientFactory, IApplicationEvents applicationEvents)
        {
            _productSecurity = productSecurity;
            _httpClientFactory = httpClientFactory;
            _applicationEvents = applicationEvents;
        }

        /// <inheritdoc />
        public async Task<List<IWirelessNetwork>> GetWirelessNetworksAsync(ProductInfo product, int retries = 0)
        {
            if (_applicationEvents.IsSignedIntoDemoAccount)
            {
                return new List<IWirelessNetwork>();
            }

            var productType = ProductTypeFactory.GetByProductInfo(product);

            // Both conditions must hold; a BNR-capable product of any other type still takes the
            // SettingsOnly path below.
            if (productType.Capabilities.BnrCapabilities.SupportsBnr && productType.Equals(ProductTypeFactory.AllProducts.JalnoRoEssence))
            {
                return await GetWirelessNetworksFromBnrAsync(product);
            }

            //Use SettingsOnly version as it contains the required http client factory
            var settingsOnlyProductApi = new SettingsOnlyProductApi(product, _httpClientFactory);
            var wifis = await settingsOnlyProductApi.GetWifiListAsync(retries);
            // A null list from the product API stays null here instead of becoming an empty list.
            return wifis?.OfType<IWirelessNetwork>().ToList();
        }

        /// <inheritdoc />
        public async Task<bool> ConfigureWiFiNetworkAsync(ProductInfo product, IWirelessNetwork wifiNetwork, string password, int retries = 0)
        {
            if (_applicationEvents.IsSignedIntoDemoAccount)
            {
                return false;
            }

            var productType = ProductTypeFactory.GetByProductInfo(product);

            if (productType.Capabilities.BnrCapabilities.SupportsBnr && productType.Equals(ProductTypeFactory.AllProducts.JalnoRoEssence))
            {
                return await ConfigureWirelessNetworkFromBnrAsync(product, wifiNetwork, password, retries);
            }

            //Use SettingsOnly version as it contains the required http client factory
            var settingsOnlyProductApi = new SettingsOnlyProductApi(product, _httpClientFactory);
            var credentialsAreSet = await settingsOnlyProductApi.ConfigureWifiNetworkAsync(wifiNetwork.Ssid, password, wifiNetwork.Encryption);
            return credentialsAreSet;
        }

        /// <summary>
        /// Bnr implementation
        /// </summary>
        private static async Task<bool> SetActiveNetworkAsync(NetworkSettingsProfile profile, string ssid)
        {
            BnrResponse<NetworkSettingsProfile> networkSettingsProfileUpdateResponse = null;
            // Stops at the first successful response; otherwise the result is that of the last
            // attempt.
            for (var i = 0; i < SetWifiCredentialsRetryCount; i++)
            {
                var deviceNetworkInterface = profile.NetworkSettings.Interfaces;
                var wirelessNetworkInterface = deviceNetworkInterface.Wireless;
                networkSettingsProfileUpdateResponse = await wirelessNetworkInterface.BuildModifyActiveNetworkRequest(ssid).ExecuteAsync(3, 300, false).ConfigureAwait(false);

                if (networkSettingsProfileUpdateResponse.IsSuccessful) break;
            }

            return networkSettingsProfileUpdateResponse?.IsSuccessful ?? false;
        }

        private async Task<bool> ConfigureWirelessNetworkFromBnrAsync(ProductInfo product, IWirelessNetwork wifiNetwork, string password, int retries)
        {
            var bnrProduct = new BnrProtocolApi(product, new HttpRequestExecutor(_httpClientFactory));

            if (!(wifiNetwork is WirelessNetwork wirelessNetwork))
            {
                _logger.Warn($"DratedexNetworkSettingsManager expects non-null argument {nameof(wifiNetwork)} of type {nameof(WirelessNetwork)}");
                return false;
            }

            var networkSettingsProfileResponse = await bnrProduct.DeviceApi.GetNetworkSettingsProfile().ExecuteAsync(0, 100, false);
            if (!networkSettingsProfileResponse.IsSuccessful)
            {
                _logger.Info($"Unable to retreieve network settings profile from {product}");
                return false;
            }

            var networkSettingsProfile = networkSettingsProfileResponse.Body();

            //If already 'on' this wifi, just tell product to set it as selected network
            if (wirelessNetwork.Ssid == networkSettingsProfile.NetworkSettings?.Interfaces?.Wireless?.ActiveNetWork?.Ssid)
            {
                _logger.Info($"Already have the Ssid {wirelessNetwork.Ssid} as the active network for {product}, so we just set it again");
                return await SetActiveNetworkAsync(networkSettingsProfile, wirelessNetwork.Ssid).ConfigureAwait(false);
            }

            var hasSetCredentials = ProductCredentialsAssignmentResult.DidNotComplete;
            for (var i = 0; i < SetWifiCredentialsRetryCount; i++)
            {
                hasSetCredentials = await _productSecurity.SetWifiCredentialsAsync(bnrProduct, wirelessNetwork, password).ConfigureAwait(false);
                if (hasSetCredentials == ProductCredentialsAssignmentResult.DidComplete)
                {
                    break;
                }

                // Only DidNotComplete ends the method at once; any other result that is not
                // DidComplete uses up an attempt and tries again.
                if (hasSetCredentials == ProductCredentialsAssignmentResult.DidNotComplete)
                {
                    return false;
                }
            }

            // Reached when all attempts returned a result other than DidComplete or
            // DidNotComplete.
            if (hasSetCredentials != ProductCredentialsAssignmentResult.DidComplete)
            {
                _logger.Warn($"Failed to set credentials for {wirelessNetwork.Ssid} on {product}");
                return false;
            }

            var shouldSetWirelessNetwork = !bnrProduct.ProductType.Capabilities.SetupCapabilities.SupportsWifiAutoConnection;
            // Products that join the network automatically return true here without a further
            // request; the others must also have the network set as active, and that call decides
            // the result.
            return !shouldSetWirelessNetwork || await SetActiveNetworkAsync(networkSettingsProfile, wirelessNetwork.Ssid).ConfigureAwait(false);
        }

        private async Task<List<IWirelessNetwork>> GetWirelessNetworksFromBnrAsync(ProductInfo product)
        {
            var bnrProduct = new BnrProtocolApi(product, new HttpRequestExecutor(_httpClientFactory));

            // Reading the list of wi-fi networks can be unstable as the product might be scanning or similar
            // so make sure we have tried a few times before giving up.
            var networkSettingsProfileResponse = await bnrProduct.DeviceApi.GetNetworkSettingsProfile().ExecuteAsync(0, 100, false);
            if (!networkSettingsProfileResponse.IsSuccessful)
            {
                _logger.Info($"Unable to retreieve network settings profile from {product}");
                return new List<IWirelessNetwork>();
            }

            // Up to five reads, each followed by a two-second delay. The loop stops only after a
            // second successful read that lists a network other than the product's own access
            // point. Example: success on reads one and two stops after about 2 seconds; otherwise
            // it runs all five, about 10 seconds.
            var iterationCount = 0;
            BnrResponse<Networks> resp = null;
            var wifiListRetrieved = false;
            while (iterationCount < 5)
            {
                resp = await networkSettingsProfileResponse.Body().NetworkSettings.Interfaces.Wireless.BuildGetNetworksRequest().ExecuteAsync().ConfigureAwait(false);
                if (resp.IsSuccessful && resp.Body().NetworkList.Any(w => IsNotProductAp(bnrProduct, w)))
                {
                    // The two qualifying reads need not be consecutive, since a failed read in
                    // between does not reset the flag.
                    if (wifiListRetrieved) break;
                    wifiListRetrieved = true;
                }

                await Task.Delay(2000).ConfigureAwait(false);
                iterationCount++;
            }

            // Only the last response counts: a successful one is returned even if it lists just
            // the product's access point.
            if (resp == null || !resp.IsSuccessful)
            {
                _logger.Info($"Unable to retreieve wireless networks from {product}");
                return new List<IWirelessNetwork>();
            }

            return resp.Body().NetworkList.OfType<IWirelessNetwork>().ToList();
        }

        private bool IsNotProductAp(BnrProtocolApi protocolApi, WirelessNetwork wifi)
        {
            // A missing RSSI is passed as "0"; returns true when the network does not match the
            // product type's dummy access point pattern.
            return !protocolApi.ProductType.Capabilities.SetupCapabilities.DummyAccessPoint.Matches(wifi.Ssid, wifi.Rssi.GetValueOrDefault().ToString());
        }
    }
}
