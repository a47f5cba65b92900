/*
 * Prepares the Mozart speakers chosen for connection and then connects them to the setup product
 * over WiSA. First it turns on each speaker's WiSA module and records its MAC address. It then
 * resets pairing on speakers that are already paired or connected, and polls them until all report
 * ReadyToPair. After that it starts WiSA discovery on the setup product. OnDiscoveryStateChanged
 * handles each discovery notification and sets _isDoneSuccessfully once every recorded MAC appears
 * among the product's WISA outputs, while OnExecuteAsync waits on that flag. _connectionCount is
 * shared by the wait loop and the handler, and none of the counters, the flag or the MAC list is
 * ever cleared after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Constants;
using OneApp.Core.Extensions;
using OneApp.Core.Helpers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.UI.Services.LoadingScreen;
using OneApp.Core.Models;
using OneApp.Core.Models.ConnectedSpeakers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product.Output;
using OneApp.Core.Models.Product.Wisa;
using OneApp.Logging;
using OneApp.Mozart.Models;
using OneApp.Strings;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ConnectedSpeakers
{
    /// <summary>
    /// Used after connecting Wisa speakers and doing the wisa handshake - to connect to the supplied wisa speakers
    /// </summary>
    public class
        ConnectWisaMozartProductsTask : SetupTask<bool>
    {
        private static ILogger _logger = LoggerFactory.CreateLogger("ConnectWisaMozartProductsTask");
        /// <summary>
        /// Delay in milliseconds between steps and polls; together with MaxCount it limits both the
        /// reset wait and the discovery wait to about 30 seconds each.
        /// </summary>
        private const int Timeout = 1000;
        private const int MaxCount = 30;
        private readonly IAppLoader _appLoader;
        private readonly ITinyMessengerHub _messenger;
        private SetupParameters _setupParameters;
        private IProduct _product;
        private bool _isDoneSuccessfully = false;
        /// <summary>
        /// Incremented by the one-second wait loop and by every Discovered notification, so
        /// discovery events use up the same 30-attempt budget faster.
        /// </summary>
        private int _connectionCount = 0;
        /// <summary>
        /// Counts calls to IsAllSpeakersReadyToPairAsync; at 30 it reports failure.
        /// </summary>
        private int _resetCount = 0;

        /// <summary>
        /// Uppercased local WiSA MAC addresses; discovery succeeds only when every one is found
        /// among the product's WISA outputs.
        /// </summary>
        private List<string> _macAddresses = [];

        public ConnectWisaMozartProductsTask(IAppLoader appLoader, ITinyMessengerHub messenger)
            : base(appLoader)
        {
            _appLoader = appLoader;
            _messenger = messenger;
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext,
            CancellationToken cancellationToken = default)
        {
            // With no Mozart speakers to connect, the component is skipped and no speaker is
            // touched.
            if (!parameters.ConnectedSpeakersParameters.GetMozartSpeakersToConnect().Any())
            {
                executionContext.SkipCurrentComponent = true;

                return;
            }

            _setupParameters = parameters;

            _appLoader.SetLoadingState(PageLoadingState.Load(string.Empty, string.Empty));
            _appLoader.FireLoadingMessageBlock(new MessageBlock(FeatureResources.GeneralPreparingSpeakers));

            _product = parameters.Product;

            // Each entry is a tuple, and only its second element, the product, is used; entries
            // that are not MozartProduct are ignored in both passes below.
            var connectedSpeakers = parameters.ConnectedSpeakersParameters.GetMozartSpeakersToConnect()
                .Select(x => x.Item2)
                .ToList();
            foreach (var product in connectedSpeakers)
            {
                if (product is not MozartProduct mozartProduct)
                {
                    continue;
                }

                _appLoader.FireLoadingMessageBlock(new MessageBlock(
                    FeatureResources.WirelessPowerLinkActivatingWirelessPowerLink.SafeFormat(mozartProduct.FriendlyName)));
                // A null status records no MAC, so that speaker is not waited for during
                // discovery.
                var wisaStatus = await mozartProduct.Wisa.GetWisaStatusAsync();
                if (wisaStatus != null)
                {
                    _logger.Info(
                        $"Retrieving wisa status for {mozartProduct.FriendlyName} serial: {mozartProduct.ProductInfo.Serial} mac: {wisaStatus.LocalMacAddress} status: {wisaStatus.WisaState}");
                    _macAddresses.Add(wisaStatus.LocalMacAddress.ToUpper());
                }

                // The two settings are applied one Timeout apart, first with both flags true and
                // then with the second flag false.
                await mozartProduct.Wisa.SetWisaSettingAsync(new WisaSettings(true, true));
                await Task.Delay(Timeout);
                await mozartProduct.Wisa.SetWisaSettingAsync(new WisaSettings(true, false));
                _logger.Info(
                    "Has enabled Wisa module for " + mozartProduct.FriendlyName + ". Serial: " +
                    mozartProduct.ProductInfo.Serial);
            }

            var mozartSpeakers = new List<MozartProduct>();
            foreach (var product in connectedSpeakers)
            {
                if (product is not MozartProduct mozartProduct)
                {
                    continue;
                }

                // Status is re-read after enabling; only speakers in Paired, Connected,
                // ConnectedToAnotherSpeaker or ConnectedToTwoSpeakers are reset and tracked for
                // the readiness wait, and all others are never polled.
                var wisaStatus = await mozartProduct.Wisa.GetWisaStatusAsync();
                if (wisaStatus?.WisaState == WisaState.Paired || 
                    wisaStatus?.WisaState == WisaState.Connected ||
                    wisaStatus?.WisaState == WisaState.ConnectedToAnotherSpeaker ||
                    wisaStatus?.WisaState == WisaState.ConnectedToTwoSpeakers)
                {
                    _appLoader.FireLoadingMessageBlock(new MessageBlock(
                        FeatureResources.WirelessPowerLinkResettingWirelessPowerLink.SafeFormat(mozartProduct.FriendlyName)));
                    await mozartProduct.Wisa.ResetWisaPairingAsync();
                    _logger.Info(
                        "Has reset Wisa module for " + mozartProduct.FriendlyName + ". Serial: " +
                        mozartProduct.ProductInfo.Serial);
                    mozartSpeakers.Add(mozartProduct);
                }
            }

            bool isMorePairingsRequired = false;
            bool isReadyForPairing = false;

            // Each pass returns (isReady, !isReady), so the loop repeats while any tracked speaker
            // is not yet ReadyToPair. Example: two speakers, first poll one still Paired gives
            // (false, true) and loops; second poll both ready gives (true, false) and stops. After
            // 30 polls the result (false, false) also stops the loop, and the task then fails.
            do
            {
                var result = await IsAllSpeakersReadyToPairAsync(mozartSpeakers);
                isMorePairingsRequired = result.Item1;
                isReadyForPairing = result.Item2;
            } while (isReadyForPairing);

            // True only if every tracked speaker reached ReadyToPair before the poll limit.
            if (isMorePairingsRequired)
            {
                _appLoader.FireLoadingMessageBlock(new MessageBlock(FeatureResources.GeneralResetSuccessful));
            }
            else
            {
                var error = FeatureResources.GeneralErrorResetWisa;
                _logger.Info(error);
                ErrorMessage = new ErrorMessageBlock(error);
                throw new SetupTaskException(error);
            }

            // The handler is attached before discovery starts so the first notification reaches
            // it.
            _product.Output.OnWisaDiscoveryStateChanged += OnDiscoveryStateChanged;
            await _product.Output.StartWisaDiscoveryAsync();
            _logger.Info(
                "Started Wisa scan");

            // if haven't connected after about 30 seconds, we exit on failed
            while (!_isDoneSuccessfully && _connectionCount < MaxCount)
            {
                await Task.Delay(Timeout);
                // The loop polls the flag set by the event handler; since the handler also
                // advances the counter, the wait can end sooner than 30 seconds.
                _connectionCount++;
            }

            if (!_isDoneSuccessfully)
            {
                var error = FeatureResources.GeneralFailedToConnectToAllProducts;
                _logger.Info(error);
                ErrorMessage = new ErrorMessageBlock(error);
                throw new SetupTaskException(error);
            }

            // Reached only on success, and only here is the handler detached.
            _product.Output.OnWisaDiscoveryStateChanged -= OnDiscoveryStateChanged;
        }

        /// <summary>
        /// Runs as an async void event handler, so every exception, including the one thrown at the
        /// attempt limit, is caught and logged here; the task itself ends only through the wait
        /// loop in OnExecuteAsync.
        /// </summary>
        private async void OnDiscoveryStateChanged(object sender, NotificationEventArgs<WisaOutState> state)
        {
            _logger.Info($"Received notification for MozartWisaOutState. State is: {state.Notification}");

            try
            {
                // Only Discovered notifications act; other states are just logged.
                if (state.Notification == WisaOutState.Discovered &&
                    _product != null)
                {
                    _connectionCount++;
                    _logger.Info($"Trying to connect to Mozart speakers on wisa. Attempt {_connectionCount}");
                    // After success has been recorded, later Discovered events only show the
                    // success message.
                    if (_isDoneSuccessfully)
                    {
                        _appLoader.FireLoadingMessageBlock(
                            new MessageBlock(FeatureResources.GeneralConnectionSuccessful));
                        return;
                    }

                    if (_connectionCount >= MaxCount)
                    {
                        var error = FeatureResources.GeneralFailedToConnectToAllProducts;
                        _logger.Info(error);
                        ErrorMessage = new ErrorMessageBlock(error);
                        throw new SetupTaskException(error);
                    }

                    var speakers = await _product.Output.GetConnectedSpeakersAsync(false);
                    // Matching uses exact string comparison against the uppercased stored MACs.
                    // Example: stored {A, B} and outputs {A, B, C} give 2 == 2, which is success;
                    // outputs {A} give 1 != 2, so discovery restarts. An empty stored list matches
                    // at once.
                    if (speakers
                            .Where(x => x.OutputType == OutputType.WISA)
                            .Select(x => x.MacAddress)
                            .ToList()
                            .Intersect(_macAddresses).Count() == _macAddresses.Count)
                    {
                        _isDoneSuccessfully = true;
                        // Only speakers whose MAC was recorded are added to the setup's connected
                        // speakers.
                        foreach (var speaker in speakers)
                        {
                            if (_macAddresses.Contains(speaker.MacAddress))
                            {
                                _logger.Info(
                                    $"Has connected to Mozart Product on account: {speaker.FriendlyName}, Id: {speaker.Id}. Product has been added to the list of already connected speakers.");

                                _setupParameters?.ConnectedSpeakersParameters.AddProduct(
                                    new ConnectedSpeaker(speaker));
                            }
                        }
                    }
                    else
                    {
                        _logger.Warn($"did not connect to the desired product. Attempt {_connectionCount}");
                        // Restarting the scan produces a new Discovered notification, which
                        // repeats this check.
                        await _product.Output.StartWisaDiscoveryAsync();
                        _logger.Info(
                            "Restarting Wisa scan");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(
                    $"Something went wrong handling the discovery state changed {ex}");
            }
        }

        /// <summary>
        /// Waits one Timeout, then reads each speaker's status once. Item1 is true only when all
        /// speakers report ReadyToPair, and Item2 is its negation, except at the 30th call, where
        /// both are false so the caller stops.
        /// </summary>
        private async Task<Tuple<bool, bool>> IsAllSpeakersReadyToPairAsync(List<MozartProduct> speakers)
        {
            await Task.Delay(Timeout);
            _resetCount++;
            _appLoader.FireLoadingMessageBlock(new MessageBlock(
                FeatureResources.GeneralWaitingForResetCount.SafeFormat(_resetCount)));
            _logger.Info($"Wisa module reset attempt {_resetCount}/30");
            if (_resetCount >= MaxCount)
            {
                return new Tuple<bool, bool>(false, false);
            }

            var pairedValues = new List<bool>();
            foreach (var speaker in speakers)
            {
                var status = await speaker.Wisa.GetWisaStatusAsync();
                _logger.Info(
                    $"Product: {speaker.ProductInfo.Serial} has wisa state: {status?.WisaState}");
                pairedValues.Add(status?.WisaState == WisaState.ReadyToPair);
            }

            // An empty speaker list counts as ready.
            var isReady = !pairedValues.Contains(false);
            return new Tuple<bool, bool>(isReady, !isReady);
        }
    }
}
