/*
 * Gets the list of Wi-Fi networks that a BLE-connected audio product can see, and sends the
 * product the SSID and password of the chosen network. GetWifiListAsync polls within a 120 s
 * budget. Each attempt goes through TryToGetWifiListAsync to GetWifiListFromProductAsync, which
 * reads the list over BLE. ReactOnWifiRetrievalError publishes an analytics message and logs each
 * retrieval error before it is wrapped as WifiListNotRetrievedException. TryConnnectProductAsync
 * builds a configuration payload and calls ConfigureAsync with a 45 s cap. Both paths look up the
 * product type to pass its RequireSpecialBleSetup flag, and the class holds no mutable state
 * beyond its three injected dependencies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.Wifi;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Wifi;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.Strings;
using OneApp.Utilities.Factories;
using OneApp.Utilities.Exceptions;
using OneApp.Utilities.Threading;
using static OneApp.Utilities.Factories.SetupErrorMessageFactory;

namespace OneApp.Application.Managers.ProductSetup
{
    /// <inheritdoc />
    public class SetupWifiManager : IProductWifiManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SetupWifiManager));

        private readonly IBleConnectedAudioProduct _bleConnectedAudioProduct;
        private readonly ITinyMessengerHub _tinyMessenger;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// The total budget for getting a non-empty list, shared across every retry in
        /// GetWifiListAsync.
        /// </summary>
        private readonly TimeSpan _wifiListFromProductTimeout = TimeSpan.FromSeconds(120);
        /// <summary>
        /// A single cap for one ConfigureAsync call, with no retry.
        /// </summary>
        private readonly TimeSpan _configTimeout = TimeSpan.FromSeconds(45);

        /// <summary>
        /// The SetupWifiManager constructor
        /// </summary>
        public SetupWifiManager(IBleConnectedAudioProduct bleConnectedAudioProduct, ITinyMessengerHub tinyMessenger, IDialogService dialogService)
        {
            _bleConnectedAudioProduct = bleConnectedAudioProduct;
            _tinyMessenger = tinyMessenger;
            _dialogService = dialogService;
        }

        /// <summary>
        /// Measures against the original start time, so each retry gets only what remains of the
        /// 120 s budget.
        /// </summary>
        TimeSpan TimeLeftToWait(DateTime startTime) => startTime.Add(_wifiListFromProductTimeout).Subtract(DateTime.UtcNow);

        /// <inheritdoc />
        public async Task<IEnumerable<IWirelessNetwork>> GetWifiListAsync()
        {
            try
            {
                // Taken once before the loop, so retries never reset the budget.
                var startTime = DateTime.UtcNow;
                while (TimeLeftToWait(startTime) > TimeSpan.Zero)
                {
                    // This is recomputed after the loop check and given to both the outer wait and
                    // the inner wait. For example, if the first attempt returns an empty list
                    // after 30 s, both layers of the second attempt get about 90 s.
                    var timeout = TimeLeftToWait(startTime);
                    // The result nests two timeout wrappers: the outer one from this wait, and in
                    // Data the inner one from TryToGetWifiListAsync.
                    var result = await BackgroundTask.WaitWithTimeoutAsync(TryToGetWifiListAsync(timeout), timeout);

                    // Either timeout layer, the outer wait or the inner one in
                    // TryToGetWifiListAsync, ends the whole retrieval instead of retrying.
                    if (result.DidTimeOut || result.Data?.DidTimeOut == true)
                    {
                        throw new Exception("Timed out trying to retrieve wifi list");
                    }

                    // An empty list is not returned; the product is polled again until the budget
                    // runs out.
                    if (result.Data?.Data is { } wifiNetworks && wifiNetworks.Any())
                    {
                        return wifiNetworks;
                    }

                    _logger.Warn("Wifi list result is empty");
                }

                throw new Exception("Timed out trying to retrieve wifi list");
            }
            catch (Exception ex)
            {
                // Every failure, including the timeouts thrown above, ends up as
                // WifiListNotRetrievedException. Errors from TryToGetWifiListAsync are reported
                // twice: once there, and again here.
                ReactOnWifiRetrievalError(ex);
                var errorMessage = WifiErrorMessagesFactory.ConstructWifiListNotRetrievedMessage();
                // The exception gets an empty text, the factory-built message object, and the
                // caught exception as its inner exception.
                throw new WifiListNotRetrievedException(string.Empty, ex, errorMessage);
            }
        }


        /// <inheritdoc />
        public async Task<ResultBlockWithException<WifiConnectStatus>> TryConnnectProductAsync(IWirelessNetwork wirelessNetwork, string password, Action<string> updateProgress)
        {
            // The network is formatted through its own ToString.
            _logger.Info($"Trying to connect product {_bleConnectedAudioProduct.FriendlyName} version {_bleConnectedAudioProduct.SoftwareVersion} to WiFi: {wirelessNetwork}");
            // The payload is built before the try block, so anything it throws is not caught here.
            var wifiNetworkConfiguration = ConstructWifiNetworConfiguration(wirelessNetwork, password);
            try
            {
                // The product type is looked up from the connected BLE product only to read
                // whether special BLE setup is required.
                var productType = ProductTypeFactory.GetProductTypeByBleProduct(_bleConnectedAudioProduct);
                // Configuration is capped at 45 s. A timed-out result is then judged only by its
                // Data value.
                var configResult = await BackgroundTask.WaitWithTimeoutAsync(_bleConnectedAudioProduct.ConfigureAsync(wifiNetworkConfiguration, productType.Capabilities.SetupCapabilities.RequireSpecialBleSetup), _configTimeout);
                // If configResult.Data is false, the result carries a
                // WifiConnectionFailedException and the Failed status. Otherwise a result built
                // with no arguments is returned.
                return !configResult.Data
                    ? new ResultBlockWithException<WifiConnectStatus>(new WifiConnectionFailedException($"Could not configure product with wifi: {wirelessNetwork}.",
                        GeneralErrorMessageFactory.ConstructConnectionFailedMessage()), WifiConnectStatus.Failed)
                    : new ResultBlockWithException<WifiConnectStatus>();
            }
            catch (NetworkPasswordTooLongException)
            {
                // Only this exception is handled here; any other exception escapes as it is. After
                // the dialog, execution falls through to the failure path below, which throws.
                _logger.Warn("Wi-Fi password is too long to fit in configuration payload. Aborting.");
                await _dialogService.ShowMessageAsync(FeatureResources.ConnectToWifiDialogPasswordTooLong);
            }
            

            // This point is reached only after the password-too-long dialog. The DiscoverFailed
            // analytics message is published before the exception is thrown.
            _tinyMessenger.Publish(ProductAnalyticsMessageBase.DiscoverFailed());
            var exceptionMessage = $"Could not configure product with wifi: {wirelessNetwork}.";
            _logger.Error(exceptionMessage);
            throw new WifiConnectionFailedException(exceptionMessage, GeneralErrorMessageFactory.ConstructConnectionFailedMessage());
        }

        /// <summary>
        /// Copies the SSID and the given password into the BLE payload and sets StopAdvertising to
        /// true.
        /// </summary>
        private static SharedPlatforms.Models.Ble.WifiNetworkConfiguration ConstructWifiNetworConfiguration(IWirelessNetwork wirelessNetwork, string password)
        {
            return new SharedPlatforms.Models.Ble.WifiNetworkConfiguration
            {
                Ssid = wirelessNetwork.Ssid,
                Password = password,
                StopAdvertising = true
            };
        }

        private async Task<TaskResultBlock<List<IWirelessNetwork>>> TryToGetWifiListAsync(TimeSpan timeout)
        {
            try
            {
                // This wait uses the same remaining time as the outer wait in GetWifiListAsync, so
                // either wait can be the one that reports a timeout first.
                return await BackgroundTask.WaitWithTimeoutAsync(GetWifiListFromProductAsync(), timeout);
            }
            catch (Exception ex)
            {
                // Any error from reading the list is reported and converted here, before
                // GetWifiListAsync catches it again.
                ReactOnWifiRetrievalError(ex);
                var errorMessage = WifiErrorMessagesFactory.ConstructWifiListNotRetrievedMessage();
                throw new WifiListNotRetrievedException(string.Empty, ex, errorMessage);
            }
        }

        private async Task<List<IWirelessNetwork>> GetWifiListFromProductAsync()
        {
            var productType = ProductTypeFactory.GetProductTypeByBleProduct(_bleConnectedAudioProduct);
            // Passes the product type's RequireSpecialBleSetup flag, the same flag that
            // TryConnnectProductAsync sends with ConfigureAsync.
            var wifiListFromProduct = await _bleConnectedAudioProduct.ReadWifiListAsync(3, productType.Capabilities.SetupCapabilities.RequireSpecialBleSetup);
            // A missing list becomes an empty one, and the caller treats that as "poll again".
            // Entries that are not IWirelessNetwork become null, not dropped.
            return wifiListFromProduct?.WifiList?.Select(wifi => wifi as IWirelessNetwork).ToList() ?? new List<IWirelessNetwork>();
        }

        /// <summary>
        /// The BleWifiListFailed analytics message is published for every error that reaches this
        /// method. Only the log text depends on the exception type.
        /// </summary>
        private void ReactOnWifiRetrievalError(Exception ex)
        {
            _tinyMessenger.Publish(ProductAnalyticsMessageBase.BleWifiListFailed());
            // ProductAlreadyConnectedException gets its own log message. Every other type shares
            // the generic one.
            if (ex is ProductAlreadyConnectedException)
            {
                _logger.Error(ex, $"Product already connected: {_bleConnectedAudioProduct.FriendlyName}");
            }
            else
            {
                _logger.Error(ex, $"Error trying to retrieve WiFi list from {_bleConnectedAudioProduct.FriendlyName}");
            }
        }
    }
}
