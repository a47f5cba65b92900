/*
 * Pairs a product that implements IBaldwinProduct with an Xbox and waits for the outcome; for
 * other products it does nothing. Pairing is started with retries. A TaskCompletionSource is then
 * completed by whichever event comes first: a paired-and-connected status, a 30-second timeout, a
 * 30-second reconnect timer after the product disconnects, or a reconnection after a failing
 * status was recorded. The result is published as analytics marked setup or settings; failures
 * from settings are swallowed and failures from setup are rethrown.
 */
using OneApp.Core.Interfaces.Services;
using OneApp.Strings;
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Application.IoC;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.Xbox;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Syrotec.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Xbox
{
    public class PairXboxTask : SetupTask<bool>
    {
        private static ILogger _logger = LoggerFactory.CreateLogger(nameof(PairXboxTask));
        private readonly Lazy<ITinyMessengerHub> _messengerHub;
        private IBaldwinProduct _product;
        private TaskCompletionSource<bool> _completionSource;
        private IDisposable _connectionSubscription;
        /// <summary>
        /// Holds a failure seen by the status handler; it is raised only when the product
        /// reconnects, and it is reset at the start of each run.
        /// </summary>
        private SetupTaskException _error;
        /// <summary>
        /// One-shot timer started on a disconnect and disposed on every connection change, so
        /// reconnecting within 30 seconds cancels it.
        /// </summary>
        private Timer _reconnectTimer;

        public PairXboxTask(IAppLoader appLoader, Lazy<ITinyMessengerHub> messengerHub) : base(appLoader)
        {
            _messengerHub = messengerHub;
        }

        private ITinyMessengerHub MessengerHub => _messengerHub.Value;

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = new CancellationToken())
        {
            _error = null;

            if (parameters.Product is IBaldwinProduct product)
            {
                _product = product;

                var status = await _product.Xbox.GetXboxStatusAsync();
                // Recorded before pairing so the analytics message can say whether the product was
                // already paired.
                var wasAlreadyPaired = status.PairStatus == XboxPairStatus.Paired;

                Timer timeout = null;

                try
                {
                    ProgressMessage = new MessageBlock(FeatureResources.XboxPairStarted);

                    // Created before the status handler, connection subscription and timer, which
                    // all complete it.
                    _completionSource = new TaskCompletionSource<bool>();

                    // Removing before adding keeps a single subscription even if an earlier run
                    // left the handler attached.
                    _product.Xbox.XboxStatusChanged -= OnStatusChanged;
                    _product.Xbox.XboxStatusChanged += OnStatusChanged;

                    const int retries = 3;
                    var result = await _product.Xbox.StartXboxPairingAsync();

                    // Up to 3 retries 300 ms apart, so at most 4 start attempts are made before
                    // failing.
                    for (int i = 0; !result && i < retries; ++i)
                    {
                        await Task.Delay(300);
                        result = await _product.Xbox.StartXboxPairingAsync();
                    }
                    
                    if (!result)
                    {
                        // Thrown before the subscription and timeout exist, so it lands in the
                        // catch below; CreateException also sets ErrorMessage for the executor.
                        throw CreateException(FeatureResources.XboxPairFailedStart);
                    }

                    _connectionSubscription?.Dispose();
                    _connectionSubscription = _product.ConnectionManager.ListenForConnectionChanges().Subscribe(OnConnectionChanged);

                    // A zero period makes the timer fire once, 30 seconds after pairing started.
                    timeout = new Timer(OnTimeout, null, TimeSpan.FromSeconds(30), TimeSpan.Zero);

                    // Completes with true only on paired-and-connected; the timer and reconnect
                    // paths fault it, which throws here into the catch.
                    await _completionSource.Task;

                    if (parameters.IsFromSettings)
                    {
                        MessengerHub.Publish(XBoxPairingAnalyticsMessageBase.CreateFromSettings(
                            parameters.ProductInfo,
                            XBoxPairingAnalyticsMessageBase.PairingStatus.Success,
                            wasAlreadyPaired));
                    }
                    else
                    {
                        MessengerHub.Publish(XBoxPairingAnalyticsMessageBase.CreateFromSetup(
                            parameters.ProductInfo,
                            XBoxPairingAnalyticsMessageBase.PairingStatus.Success,
                            wasAlreadyPaired));
                    }
                }
                catch (Exception e)
                {
                    if (parameters.IsFromSettings)
                    {
                        MessengerHub.Publish(XBoxPairingAnalyticsMessageBase.CreateFromSettings(
                            parameters.ProductInfo,
                            XBoxPairingAnalyticsMessageBase.PairingStatus.Fail,
                            wasAlreadyPaired));
                        // From settings the failure is reported only through analytics, so the
                        // task completes and the executor sees no exception.
                        return;
                    }
                    else
                    {
                        MessengerHub.Publish(XBoxPairingAnalyticsMessageBase.CreateFromSetup(
                            parameters.ProductInfo,
                            XBoxPairingAnalyticsMessageBase.PairingStatus.Fail,
                            wasAlreadyPaired));
                    }

                    // In setup the exception reaches the executor, which fails the setup with the
                    // ErrorMessage set by CreateException.
                    throw;
                }
                finally
                {
                    _connectionSubscription?.Dispose();
                    timeout?.Dispose();
                    _reconnectTimer?.Dispose();
                    _reconnectTimer = null;

                    // Detaching here stops later status events from changing progress messages or
                    // the completion source.
                    _product.Xbox.XboxStatusChanged -= OnStatusChanged;
                }
            }
        }

        private SetupTaskException CreateException(string msg)
        {
            // Each call overwrites the task's ErrorMessage, including calls from the status
            // handler that only store the exception, so the most recent call decides the message
            // shown.
            ErrorMessage = new ErrorMessageBlock(FeatureResources.XboxPairFailedTitle, msg);
            ErrorMessage.PrimaryButtonText = FeatureResources.AppNavigationbarOk;

            return new SetupTaskException($"Failed pairing with Xbox. {msg}");
        }

        private void OnTimeout(object state)
        {
            // TrySetException has no effect if the wait already completed, so a late timer
            // callback is harmless to a finished run.
            _completionSource?.TrySetException(CreateException(FeatureResources.XboxPairFailedTimeout));
        }

        private void OnStatusChanged(object sender, XboxStatus status)
        {
            var connect = status.ConnectStatus;
            var pair = status.PairStatus;

            if (pair == XboxPairStatus.Pairing && connect == XboxConnectStatus.Unknown)
            {
                ProgressMessage = new MessageBlock(FeatureResources.XboxPairStarted);
            }
            else if (pair == XboxPairStatus.Paired && connect == XboxConnectStatus.Connecting)
            {
                ProgressMessage = new MessageBlock(FeatureResources.XboxPairConnecting);
            }
            else if (connect == XboxConnectStatus.NotConnected || pair == XboxPairStatus.Connecting)
            {
                // A lost connection or a pair state of Connecting does not fail at once: the
                // exception is kept in _error and surfaces when the product reconnects, unless a
                // timer fires first.
                _error = CreateException(FeatureResources.XboxPairFailedConnection);
                ProgressMessage = new MessageBlock(FeatureResources.XboxPairFailedReestablish);
            }
            else if (pair == XboxPairStatus.Paired && connect == XboxConnectStatus.Connected)
            {
                ProgressMessage = new MessageBlock(FeatureResources.XboxPairSuccess);

                // TrySetResult does nothing if the source was already completed by the timeout;
                // the other paths use TrySetException.
                _completionSource?.TrySetResult(true);
            }
            else
            {
                _logger.Error("Unexpected state: " + status);
            }
        }

        private void OnConnectionChanged(bool isConnected)
        {
            _reconnectTimer?.Dispose();

            if (isConnected)
            {
                if (_error != null)
                {
                    // Reconnecting after a recorded failure ends the wait with that stored error
                    // instead of waiting for the timeout.
                    _completionSource?.TrySetException(_error);
                }
            }
            else
            {
                // If no reconnection arrives within 30 seconds, OnFailedReconnecting fails the
                // pairing with a lost-connection message.
                _reconnectTimer = new Timer(OnFailedReconnecting, null, TimeSpan.FromSeconds(30), TimeSpan.Zero);
            }
        }

        private void OnFailedReconnecting(object state)
        {
            _completionSource?.TrySetException(CreateException(FeatureResources.XboxPairFailedLostConnection));
        }
    }
}
