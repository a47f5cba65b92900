/*
 * Sends keep-alive packets every two seconds to the one product identified by serial. It does so
 * while that product is connected and selected in the product manager, and while the app is in the
 * foreground or an OTA update is running. Load subscribes to the timer, app-state and
 * selected-product events and records whether the current selection matches the serial; CleanUp
 * removes those subscriptions, and both do nothing when the support callback returns false. Each
 * change of connection, OTA flag, app state or selection re-runs EvaluateKeepAliveConditions,
 * which starts or stops sending. Starting sends one packet at once and lets the timer send the
 * rest, and stopping cancels the token passed to the sends.
 */
using System;
using System.Reactive.Linq;
using System.Timers;
using OneApp.Syrotec.Api;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Logging;
using OneApp.Utilities.Threading;
using OneApp.Utilities.App;

using Timer = System.Timers.Timer;

namespace OneApp.Syrotec.Managers.KeepAlive
{
    /// <summary>
    /// When there is distortion in the gesture detection, it might be because the app has stopped sending keep-alive
    /// packages, and the firmware has gone into deep sleep mode. To avoid this, we can send keep-alive packages
    /// periodically to prevent the firmware from entering deep sleep mode.
    /// If we implement a keep alive manager within all Syrotec apis, this could cause multiple keep-alive packages to be sent.
    /// That is why this class exists.
    /// </summary>
    internal class SyrotecSharedKeepAliveManager
    {
        private readonly ILogger _logger;

        private readonly IAppManagers _appManagers;
        private readonly Timer _timer;
        private readonly string _serial;
        /// <summary>
        /// The API is fetched on every send through this callback; a null result means that send is
        /// skipped.
        /// </summary>
        private readonly Func<KeepAliveApi> _getApiCallback;
        private readonly Func<bool> _isSupportedCallback;
        private readonly Func<string> _productDebugInfoCallback;
        /// <summary>
        /// Gives a timer interval of 2000 ms.
        /// </summary>
        private static readonly TimeSpan _keepAliveInterval = TimeSpan.FromSeconds(2);
        private bool _isConnected;
        private bool _isDoingOta;
        private bool _isProductSelected;
        /// <summary>
        /// Start and Stop return early on this flag, so repeated evaluations do not restart or
        /// re-stop sending.
        /// </summary>
        private bool _isSendingKeepAlive; //to prevent multiple keep-alive packages sent if state would change multiple times in a short period
        /// <summary>
        /// Replaced by StartSendingKeepAlive once cancelled, because a cancelled source cannot be
        /// reset.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new();

        public SyrotecSharedKeepAliveManager(
            IAppManagers appManagers,
            string serial,
            Func<KeepAliveApi> getApiCallback,
            Func<bool> isSupportedCallback,
            Func<string> productDebugInfoCallback,
            string ownerName)
        {
            _appManagers = appManagers;
            _serial = serial;
            _getApiCallback = getApiCallback;
            _isSupportedCallback = isSupportedCallback;
            _productDebugInfoCallback = productDebugInfoCallback;

            // The timer is created stopped; System.Timers.Timer auto-resets by default, so once
            // started it keeps firing every interval.
            _timer = new Timer
            {
                Interval = _keepAliveInterval.TotalMilliseconds
            };

            // The owner name in the logger name tells apart the logs of different owners of this
            // manager.
            _logger = LoggerFactory.CreateLogger($"SyrotecSharedKeepAliveManager[ownerName={ownerName}]");
        }

        /// <summary>
        /// The callback is invoked on every access, not cached.
        /// </summary>
        public bool IsSupported => _isSupportedCallback();

        public bool IsDoingOTA
        {
            get => _isDoingOta;
            set
            {
                // Any assignment, even of the same value, triggers a re-evaluation.
                _isDoingOta = value;
                EvaluateKeepAliveConditions();
            }
        }

        public bool IsProductConnected
        {
            get => _isConnected;
            set
            {
                _isConnected = value;
                EvaluateKeepAliveConditions();
            }
        }

        private bool AppIsInForeground => ApplicationStateHandler.ApplicationState == OneApp.Utilities.App.ApplicationState.InForeground;

        internal void CleanUp()
        {
            // Removes exactly the three subscriptions that Load adds.
            if (!IsSupported) return;

            _timer.Elapsed -= OnTimerElapsed;

            ApplicationStateHandler.ApplicationStateChanged -= OnApplicationStateChanged;
            _appManagers.ProductManager.SelectedProductChanged -= OnSelectedProductChanged;
        }

        internal void Load()
        {
            if (!IsSupported) return;

            // setup timer event to send keep alive indication
            _timer.Elapsed += OnTimerElapsed;

            ApplicationStateHandler.ApplicationStateChanged += OnApplicationStateChanged;
            _appManagers.ProductManager.SelectedProductChanged += OnSelectedProductChanged;

            var selectedProduct = _appManagers.ProductManager.SelectedProduct;
            // With no product selected the flag keeps its previous value (false at first); Load
            // does not evaluate, so sending starts only on a later state change.
            if (selectedProduct != null) _isProductSelected = selectedProduct.ProductInfo?.Serial == _serial;
        }

        /// <summary>
        /// Exceptions from an async void handler cannot be observed by the timer, so they are
        /// caught and logged here.
        /// </summary>
        private async void OnTimerElapsed(object sender, ElapsedEventArgs args)
        {
            try
            {
                await SendKeepAliveIndicationAsync();
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Failed sending keep alive");
            }
        }

        private void OnApplicationStateChanged(object sender, EventArgs e)
        {
            EvaluateKeepAliveConditions();
        }

        private void OnSelectedProductChanged(object sender, Core.Events.EventArg<IProduct> args)
        {
            // A null selection leaves _isProductSelected unchanged and triggers no evaluation.
            if (args.Data == null) return;

            _isProductSelected = args.Data.ProductInfo?.Serial == _serial;
            EvaluateKeepAliveConditions();
        }

        private void EvaluateKeepAliveConditions()
        {
            _logger.Debug(() => $"{_productDebugInfoCallback()}, " +
                                $"IsSupported: {IsSupported} " +
                                $"IsSendingKeepAlive: {_isSendingKeepAlive} " +
                                $"IsProductConnected: {IsProductConnected} " +
                                $"AppIsInForeground: {AppIsInForeground} " +
                                $"IsProductSelected: {_isProductSelected} " +
                                $"IsDoingOta: {IsDoingOTA}");

            if (!IsSupported) return;

            // When the product is disconnected or not selected, a loop already running is stopped.
            if (IsProductConnected && _isProductSelected)
            {
                // Example: connected, selected and in the background with OTA running starts
                // sending; the same state without OTA stops it.
                if (AppIsInForeground)
                {
                    // Send keep-alive packages
                    StartSendingKeepAlive();
                }
                else if (!AppIsInForeground && IsDoingOTA)
                {
                    // Send keep-alive even in background, when doing OTA
                    StartSendingKeepAlive();
                }
                else
                {
                    // Stop sending keep-alive packages
                    StopSendingKeepAlive();
                }
            }
            else
            {
                StopSendingKeepAlive();
            }
        }

        private void StartSendingKeepAlive()
        {
            if (_isSendingKeepAlive) return;

            // Without a fresh source after a Stop, every later send would get an already cancelled
            // token.
            if (_cancellationTokenSource.IsCancellationRequested)
            {
                _cancellationTokenSource.Dispose();
                _cancellationTokenSource = new CancellationTokenSource();
            }

            _logger.Info($"{_productDebugInfoCallback()}: Start sending keepalives");
            // The first packet is sent immediately rather than after the first 2 s tick, without
            // blocking the caller.
            BackgroundTask.RunNonBlocking(SendKeepAliveIndicationAsync(), true);
            _isSendingKeepAlive = true;
            _timer.Start();
        }

        private void StopSendingKeepAlive()
        {
            if (!_isSendingKeepAlive) return;

            _logger.Info($"{_productDebugInfoCallback()}: Stop sending keepalives");
            // Cancelling the token reaches sends already in flight; a timer tick already queued
            // may still call SendKeepAliveIndicationAsync with this cancelled token.
            _cancellationTokenSource.Cancel();
            _timer.Stop();
            _isSendingKeepAlive = false;
        }

        private async Task SendKeepAliveIndicationAsync()
        {
            var api = _getApiCallback();
            // With no API or no BLE link the tick is skipped silently, and the timer tries again
            // on the next tick.
            if (api == null) return;
            if (!api.IsBleConnected) return;

            _logger.Debug(() => $"Sending keepalive");
            // The token is read from whichever source is current when this call runs.
            await api.SendKeepAliveAsync(_cancellationTokenSource.Token);
        }
    }
}
