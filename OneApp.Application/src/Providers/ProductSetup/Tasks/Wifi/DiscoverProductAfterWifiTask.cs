/*
 * Waits, after Wi-Fi credentials have been sent, for the product being set up (or each product of
 * a pair) to show up on the network, and stores it on SetupParameters as DiscoveredProduct or
 * DiscoveredSecondProduct. OnExecuteAsync picks the pair or single path, and both search by serial
 * when one is known: first through a direct IP lookup for extension adapters, then by polling
 * Bonjour. Without a serial they search Bonjour by friendly name. During the search the BLE
 * product's Wi-Fi status stream is passed to HandleWifiStatus along with the cancellation source
 * whose token the polling loop checks. After the search the network password is stored or cleared
 * according to the WifiStorePassword preference.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Extensions;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.TaskExecutor;
using OneApp.Application.Models.ProductSetup;
using OneApp.Container.Interfaces;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.SyrotecWeb;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Http;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.ProductSetup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Logging;
using OneApp.Mozart;
using OneApp.Run.Syrotec;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Factories;
using OneApp.Utilities.Storage;
using OneApp.Utilities.Threading;
using OneApp.Utilities.WifiStyleCode;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Wifi
{
    /// <summary>
    /// Setup step typed on bool. The result is written into SetupParameters rather than returned:
    /// DiscoveredProduct, and DiscoveredSecondProduct for pairs.
    /// </summary>
    public class DiscoverProductAfterWifiTask : SetupTask<bool>
    {
        private readonly IConnectedAudioBleConnectionHelper _connectionHelper;
        /// <summary>
        /// Static, so every instance of this task shares one logger.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DiscoverProductAfterWifiTask));
        private readonly IBonjourDiscovery _bonjourDiscovery;
        private readonly ITinyMessengerHub _messengerHub;
        private readonly IWifiCredentialStorage _wifiCredentialStorage;
        private readonly IStorageService _storageService;
        private readonly IHttpRequestExecutor _httpRequestExecutor;
        private readonly IConnectedAudioInfoManager _connectedAudioInfoManager;
        private readonly IMozartProductByIpResolver _mozartProductByIpResolver;

        public DiscoverProductAfterWifiTask(
            IConnectedAudioBleConnectionHelper connectionHelper,
            IBonjourDiscovery bonjourDiscovery,
            ITinyMessengerHub messengerHub,
            IWifiCredentialStorage wifiCredentialStorage,
            IStorageService storageService,
            IHttpClientFactory httpClientFactory,
            IAppLoader appLoader,
            IConnectedAudioInfoManager connectedAudioInfoManager,
            IMozartProductByIpResolver mozartProductByIpResolver)
            : base(appLoader)
        {
            _bonjourDiscovery = bonjourDiscovery;
            _messengerHub = messengerHub;
            _connectionHelper = connectionHelper;
            _wifiCredentialStorage = wifiCredentialStorage;
            _storageService = storageService;
            _httpRequestExecutor = new HttpRequestExecutor(httpClientFactory);
            _connectedAudioInfoManager = connectedAudioInfoManager;
            _mozartProductByIpResolver = mozartProductByIpResolver;
        }

        /// <summary>
        /// A non-null SetupProductPair sends execution to the two-product search; everything else
        /// goes to the single-product search. The cancellation token passed in here is not
        /// forwarded to either path.
        /// </summary>
        protected override Task OnExecuteAsync(SetupParameters parameters,
            SetupExecutionContext executionContext,
            CancellationToken cancellationToken = default)
        {
            if (parameters.SetupProductPair != null)
            {
                return FindProductPairAsync(parameters, executionContext);
            }
            else
            {
                return FindSingleProductAsync(parameters, executionContext);
            }
        }

        /// <summary>
        /// Searches for the two products one after the other, so the worst case is two full
        /// 150-second timeouts. A product whose serial search fails leaves its Discovered field
        /// null instead of throwing.
        /// </summary>
        private async Task FindProductPairAsync(SetupParameters parameters, SetupExecutionContext executionContext)
        {
            if (parameters == null)
            {
                return;
            }

            var serial = parameters.BleConnectedAudioProduct?.Serial;
            var name = parameters.BleConnectedAudioProduct?.FriendlyName;
            // A pair gets 150 seconds per product, against 45 seconds on the single-product path.
            var timeout = TimeSpan.FromSeconds(150);
            var secondProductSerial = parameters.SecondBleConncedAudioProduct?.Serial;
            var secondProductName = parameters.SecondBleConncedAudioProduct?.FriendlyName;
            _logger.Info($"Looking for product after wifi setup. Looking for {name} sn {serial} and {secondProductName} sn {secondProductSerial}");


            // The pair path throws when WifiParameter is missing. The single path just skips the
            // credential handling in that case.
            var wifiParameter = this.GetParameter<WifiParameter>(executionContext);
            wifiParameter.ThrowIfParameterIsNull(nameof(wifiParameter));

            UpdateProgress(FeatureResources.ConnectToWifiStatusSearching);
            // Awaited before the second product's search starts. GetStatusAsync returns null right
            // away when the BLE product object is null.
            parameters.DiscoveredProduct = await GetStatusAsync(parameters.BleConnectedAudioProduct, parameters, serial, name, timeout);
            // The trailing true routes the serial lookup through PossibleIpAddressForSecondProduct
            // instead of PossibleIpAddress.
            parameters.DiscoveredSecondProduct = await GetStatusAsync(parameters.SecondBleConncedAudioProduct, parameters, secondProductSerial, secondProductName, timeout,true);
            // The preference defaults to false, so credentials for this network are cleared unless
            // the user opted in to storing them.
            if (_storageService.LoadPreference("WifiStorePassword", false))
            {
                _wifiCredentialStorage.StoreWifiCredentials(wifiParameter.WirelessNetwork, wifiParameter.Password);
            }
            else
            {
                _wifiCredentialStorage.ClearWifiCredentials(wifiParameter.WirelessNetwork);
            }
            _logger.Info("Wifi task completed");
        }

        /// <summary>
        /// Finds one product. The serial search and the name search both throw through
        /// ShowDiscoveryErrorMessage when nothing is found, unless the hotspot reports a wrong
        /// password. In that case the method returns early, which skips the BLE disconnect and the
        /// credential handling below.
        /// </summary>
        private async Task FindSingleProductAsync(SetupParameters parameters, SetupExecutionContext executionContext)
        {
            var serial = parameters.BleConnectedAudioProduct?.Serial;
            var name = parameters.BleConnectedAudioProduct?.FriendlyName;
            var timeout = TimeSpan.FromSeconds(45);

            // These should come from the preSetup phase. Get from parameters.ProductInfo in case they're crossing BLE's.
            if (parameters.DiscoveryMethod != DiscoveryMethod.Ble)
            {
                // Only blank values are replaced. A serial or name already supplied by the BLE
                // product wins over ProductInfo.
                if (string.IsNullOrEmpty(serial))
                {
                    serial = parameters.ProductInfo?.Serial;
                }
                if (string.IsNullOrEmpty(name))
                {
                    name = parameters.ProductInfo?.FriendlyName;
                }
            }

            _logger.Info($"Looking for product after wifi setup. Looking for {name} sn {serial}");

            UpdateProgress(FeatureResources.ConnectToWifiStatusSearching);
            // One source is shared by the Wi-Fi status handler and the Bonjour polling loop, which
            // stops when its token is cancelled.
            var cancelSource = new CancellationTokenSource();
            // When BleConnectedAudioProduct is null, the extension receives a null observable. The
            // subscription it returns is disposed when the search block ends, whichever way it
            // ends.
            using ((parameters.BleConnectedAudioProduct?.GetWifiStatusObservable()).HandleWifiStatus(this, parameters, UpdateProgress, cancelSource))
            {
                if (!string.IsNullOrEmpty(serial))
                {
                    // With a serial, the IP shortcut applies first for extension adapters and
                    // Bonjour polling is the fallback.
                    var discovered = await ResolveProductWithSerialAsync(parameters, serial, timeout, cancelSource);
                    if (discovered != null)
                    {
                        _logger.Info($"Found product. {discovered.FriendlyName} (SN: {discovered.Serial})");
                        parameters.DiscoveredProduct = discovered;
                    }
                    else
                    {
                        // Returns without publishing the discover-failed analytics or throwing, so
                        // the wrong password is left to a later component.
                        if (parameters.Hotspot.WrongPassword)
                        {
                            _logger.Info($"Wrong password. To be handled in next component...");
                            return;
                        }
                        // Lists what Bonjour does see, for diagnosing a missed match. The lambda
                        // builds the message only when debug logging is on.
                        foreach (DiscoveredProduct discoveredProduct in _bonjourDiscovery.AllReachableProducts)
                        {
                            _logger.Debug(() => $"Visible on bonjour after failure {discoveredProduct.FriendlyName}");
                        }
                        // Always throws WifiConnectionFailedException, so nothing after this point
                        // runs on a failed search.
                        ShowDiscoveryErrorMessage();
                    }
                }
                else
                {
                    _logger.Info($"Searching for product using friendly name: '{name}'");
                    // Exact, case-sensitive match on FriendlyName. A null or empty name only
                    // matches products whose name is equally null or empty.
                    var discovered = await FindProductOnBonjourAsync(p => p.FriendlyName == name, timeout, cancelSource.Token).ConfigureAwait(false);
                    if (discovered != null)
                    {
                        _logger.Info($"Found product. {discovered.FriendlyName} (SN: {discovered.Serial})");
                        parameters.DiscoveredProduct = discovered;
                    }
                    else
                    {
                        if (parameters.Hotspot.WrongPassword)
                        {
                            _logger.Info($"Wrong password. To be handled in next component...");
                            return;
                        }
                        foreach (DiscoveredProduct discoveredProduct in _bonjourDiscovery.AllReachableProducts)
                        {
                            _logger.Debug(() => $"Visible on bonjour after failure {discoveredProduct.FriendlyName}");
                        }
                        ShowDiscoveryErrorMessage();
                    }
                }
            }
            // Runs only after a successful search, since both failure branches return or throw
            // first.
            if (parameters.BleConnectedAudioProduct?.Device != null)
            {
                _logger.Info("Waiting for ble product to be disconnected, running in the background");
                var device = parameters.BleConnectedAudioProduct.Device;
                // Fire-and-forget. The task waits up to 25 seconds for the connection helper's
                // result to become false, and any exception is only logged and never reaches this
                // setup step.
                BackgroundTask.RunNonBlocking(_connectionHelper.Disconnect(ref device).WaitWithTimeoutAsync(x => x == false, PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds),
                    exc => _logger.Error(exc, "Caught exception disconnecting device"));
            }
            // Read from the executor, not through GetParameter(executionContext) as the pair path
            // does, and tolerated when null.
            var wifiParameter = executionContext.SetupTaskExecutor.GetParameter<WifiParameter>();
            if (wifiParameter != null)
            {
                if (_storageService.LoadPreference("WifiStorePassword", false))
                {
                    _wifiCredentialStorage.StoreWifiCredentials(wifiParameter.WirelessNetwork, wifiParameter.Password);
                }
                else
                {
                    _wifiCredentialStorage.ClearWifiCredentials(wifiParameter.WirelessNetwork);
                }
            }
            _logger.Info("Wifi task completed");
        }
        /// <summary>
        /// Searches for one product of a pair and returns it, or returns null. On failure the
        /// serial branch returns null quietly, while the name branch throws through
        /// ShowDiscoveryErrorMessage.
        /// </summary>
        private async Task<IDiscoveredProduct> GetStatusAsync(IBleConnectedAudioProduct bleProduct, SetupParameters parameters, string serial,
            string productName, TimeSpan timeout, bool isSecondProduct=false)
        {
            // Null when the pair has no such BLE product; the caller then stores null as the
            // discovered product.
            if (bleProduct == null)
            {
                return null;
            }
            var cancelSource = new CancellationTokenSource();
            // The status subscription and the polling loop share cancelSource, and the
            // subscription lives only for this product's search.
            using ((bleProduct?.GetWifiStatusObservable()).HandleWifiStatus(this, parameters, UpdateProgress, cancelSource))
            {
                if (!string.IsNullOrEmpty(serial))
                {
                    // isSecondProduct decides which stored IP the extension-adapter shortcut
                    // tries.
                    var discovered = await ResolveProductWithSerialAsync(parameters, serial, timeout, cancelSource,isSecondProduct).ConfigureAwait(false);
                    if (discovered != null)
                    {
                        _logger.Info($"Found product. {discovered.FriendlyName} (SN: {discovered.Serial})");                        
                        return discovered;
                    }
                    else
                    {
                        // A wrong password ends this product's search without error. For the first
                        // product, the second one is still searched afterwards.
                        if (parameters.Hotspot.WrongPassword)
                        {
                            _logger.Info($"Wrong password. To be handled in next component...");
                            return null;
                        }
                        foreach (DiscoveredProduct discoveredProduct in _bonjourDiscovery.AllReachableProducts)
                        {
                            _logger.Debug(() => $"Visible on bonjour after failure {discoveredProduct.FriendlyName}");
                        }
                        // Unlike the name branch, a failed serial search here yields null and
                        // raises no error.
                        return null;
                    }
                }
                else
                {
                    _logger.Info($"Searching for product using friendly name: '{productName}'");
                    //use the product name
                    var discovered = await FindProductOnBonjourAsync(p => p.FriendlyName == productName, timeout, cancelSource.Token).ConfigureAwait(false);
                    if (discovered != null)
                    {
                        _logger.Info($"Found product. {discovered.FriendlyName} (SN: {discovered.Serial})");
                        return discovered;
                    }
                    else
                    {
                        if (parameters.Hotspot.WrongPassword)
                        {
                            _logger.Info($"Wrong password. To be handled in next component...");
                            return null;
                        }
                        foreach (DiscoveredProduct discoveredProduct in _bonjourDiscovery.AllReachableProducts)
                        {
                            _logger.Debug(() => $"Visible on bonjour after failure {discoveredProduct.FriendlyName}");
                        }
                        // This call throws, so the null below is never actually returned on this
                        // branch.
                        ShowDiscoveryErrorMessage();
                        return null;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the product found by direct IP when the setup category is ExtensionAdapter and
        /// the matching stored IP resolves. In every other case it polls Bonjour for an exact
        /// serial match until timeout or cancellation.
        /// </summary>
        private async Task<IDiscoveredProduct> ResolveProductWithSerialAsync(SetupParameters parameters, string serial, TimeSpan timeout, CancellationTokenSource cancelSource, bool isSecondProduct= false)
        {
            // For the second product only its own IP is tried. If that fails, Bonjour is polled
            // by serial.
            if (isSecondProduct)
            {
                if (!string.IsNullOrEmpty(parameters.PossibleIpAddressForSecondProduct))
                {
                    if (parameters.SetupCategory == SetupCategory.ExtensionAdapter)
                    {
                        IDiscoveredProduct prod = await FindProductByIpAsync(parameters.PossibleIpAddressForSecondProduct);
                        if (prod != null)
                        {
                            return prod;
                        }
                    }
                }
            }

            // For a second product this block is skipped even when its own IP lookup returned
            // null, so the search goes straight to Bonjour.
            if (!isSecondProduct && !string.IsNullOrEmpty(parameters.PossibleIpAddress))
            {

                if (parameters.SetupCategory == SetupCategory.ExtensionAdapter)
                {
                    IDiscoveredProduct prod = await FindProductByIpAsync(parameters.PossibleIpAddress);
                    if (prod != null)
                    {
                        return prod;
                    }
                }

            }
            
            _logger.Info("Searching for product using serial number: " + serial);
            // Logs the first product's IP even when searching for the second product.
            _logger.Info("Possible ip address found : " + parameters.PossibleIpAddress);
            // Not followed by ConfigureAwait(false), unlike the other Bonjour awaits in this
            // class.
            return await FindProductOnBonjourAsync(p => p.Serial == serial, timeout, cancelSource.Token);            
        }

        /// <summary>
        /// Thin pass-through to the resolver. A null result sends the caller on to Bonjour polling.
        /// </summary>
        private Task<IDiscoveredProduct> FindProductByIpAsync(string ip)
        {
                _logger.Info("Find product by ip address");
                return _mozartProductByIpResolver.ResolveProductByIpAsync(ip);
           
        }

        /// <summary>
        /// Never returns normally. It publishes the discover-failed analytics message, logs, then
        /// throws WifiConnectionFailedException carrying the generic connection-failed user
        /// message.
        /// </summary>
        private void ShowDiscoveryErrorMessage()
        {
            _messengerHub.Publish(ProductAnalyticsMessageBase.DiscoverFailed());
            var errorMessage = "Error discovering product after wifi connection was changed, product was not found on Bonjour";
            _logger.Error(errorMessage);        
            throw new WifiConnectionFailedException(errorMessage, SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage());
        }

        /// <summary>
        /// Wraps the text in a MessageBlock on the task's ProgressMessage. It is also handed to
        /// HandleWifiStatus so Wi-Fi status changes can update the same progress text.
        /// </summary>
        private void UpdateProgress(string message)
        {
            ProgressMessage = new MessageBlock(message);
        }

        /// <summary>
        /// Polls the current Bonjour snapshot every 500 ms and returns the first product the
        /// predicate accepts. It returns null if the timeout passes or the token is cancelled
        /// first.
        /// </summary>
        private async Task<IDiscoveredProduct> FindProductOnBonjourAsync(Func<IDiscoveredProduct, bool> determineMatch, TimeSpan maxTimeSpent,
            CancellationToken token)
        {
            try
            {
                var startTime = DateTime.UtcNow;
                // Time is checked before each scan, so a positive timeout gives at least one scan.
                // For example, 45 seconds allows roughly 90 scans, fewer when each scan takes
                // time.
                while (!token.IsCancellationRequested && DateTime.UtcNow.Subtract(startTime) < maxTimeSpent)
                {
                    // Re-reads AllReachableProducts on each pass, so products Bonjour adds while
                    // waiting are picked up.
                    var product = _bonjourDiscovery.AllReachableProducts.FirstOrDefault(determineMatch);
                    if (product != null)
                    {
                        _logger.Info($"Found product {product.ToLongString()}");
                        return product;
                    }
                    // The delay ignores the token, so cancellation is noticed only at the next
                    // loop check, up to about 500 ms later.
                    await Task.Delay(500);
                }
            }
            catch (OperationCanceledException)
            {
                // An OperationCanceledException that escapes the loop becomes the discovery
                // failure exception instead of a null result.
                ShowDiscoveryErrorMessage();
            }

            // Reached on timeout, or when the token check ends the loop. Callers treat null as not
            // found.
            return null;
        }
    }
}
