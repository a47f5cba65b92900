/*
 * Watches whether a product answers over HTTP, sending a HEAD request to its root URL every five
 * seconds while the device is on Wi-Fi, and raises ConnectivityChanged when the reachable state
 * flips. StartListening launches one background loop guarded by IsStarted. StopListening clears
 * that flag, and the loop ends at its next check.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Http;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Utilities.Networking;
using OneApp.Utilities.Threading;

namespace OneApp.SettingsOnly.Models
{
    /// <summary>
    /// Simple ping sentinel, which will monitor the state of a product using a regular ping operation.
    /// </summary>
    public class SettingsOnlyProductPing : IProductNotificationConnection, IDisposable
    {
        private readonly ILogger _logger;
        private readonly INetworkService _networkService;
        private readonly HttpRequestExecutor _requestExecutor;
        private readonly ProductInfo _productInfo;

        /// <summary>
        /// Delay between ping rounds; the request time adds to it, so rounds start at least 5
        /// seconds apart.
        /// </summary>
        private TimeSpan PingPeriod { get; } = TimeSpan.FromSeconds(5.0);

        public SettingsOnlyProductPing(ProductInfo productInfo, INetworkService networkService, IHttpClientFactory httpClientFactory)
        {
            _networkService = networkService;
            _requestExecutor = new HttpRequestExecutor(httpClientFactory);
            _productInfo = productInfo;
            _logger = LoggerFactory.CreateLogger($"SettingsOnlyConnector-{productInfo.LogName}");
        }

        public event EventHandler<NotificationConnectionEventArgs> ConnectivityChanged;

        public bool IsStarted { get; private set; }
        public bool IsConnected { get; private set; }

        /// <inheritdoc />
        public void StartListening()
        {
            // A second call while started does nothing, so only one loop is launched.
            if (IsStarted)
            {
                return;
            }

            IsStarted = true;
            BackgroundTask.RunNonBlocking(
                RunPeriodicPingAsync(),
                exc => _logger.Error(exc, "Failed while running periodic ping"));
        }

        /// <inheritdoc />
        public void StopListening()
        {
            // The loop notices this only at its next check, up to one ping period later; no event
            // is raised on stop.
            IsStarted = false;
        }

        public void Dispose()
        {
        }

        private async Task RunPeriodicPingAsync()
        {
            try
            {
                while (IsStarted)
                {
                    var isConnected = false;

                    // Off Wi-Fi, the product counts as disconnected and no request is sent.
                    if (_networkService.OnWifi)
                    {
                        isConnected = await TryPingProductAsync().ConfigureAwait(false);
                    }

                    // IsConnected starts false, so the first event fires only when a ping first
                    // succeeds; later events fire only on changes.
                    if (IsConnected != isConnected)
                    {
                        IsConnected = isConnected;
                        ConnectivityChanged?.Invoke(this,
                            new NotificationConnectionEventArgs(IsConnected));
                    }

                    await Task.Delay(PingPeriod).ConfigureAwait(false);
                }
            }
            catch (Exception exc)
            {
                // Ends the loop; TryPingProductAsync catches its own failures, so this covers
                // exceptions from the Wi-Fi check and from event handlers.
                _logger.Warn(exc, "Failed while attempting to ping device");
            }
        }

        // this will run on a background thread
        private async Task<bool> TryPingProductAsync()
        {
            // The origin URL built from the IP address, with a trailing slash added, is the target
            // of the HEAD request.
            var uri = new Uri(string.Format(SettingsOnlyProductConstants.OriginUrlFormat, _productInfo.IpAddress) + "/");
            try
            {
                using (var response = await _requestExecutor.SendAsync(new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Head, uri)).ConfigureAwait(false))
                {
                    return response.IsSuccessStatusCode;
                }                
            }
            catch (Exception exc)
            {
                // Any exception from sending counts as not connected.
                _logger.Debug(() => $"Failed to ping product at {uri}. Error message is {exc.Message}");
                return false;
            }
        }
    }
}
