/*
 * Keeps the media server running by checking it every 10 seconds, starting from its first
 * listening change. The first ListeningChanged event starts one background loop that never ends.
 * Each pass restarts the server if it is not listening, if its diagnostics endpoint returns a
 * non-success status, or if the request throws. A restart stops listening, then starts ListenAsync
 * again without waiting for it to finish.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Http;
using OneApp.Logging;
using OneApp.Utilities.Threading;

namespace OneApp.Services.MediaServer
{
    internal class MediaServerWatchdog
    {
        private readonly MediaServerBase _mediaServer;
        private readonly IHttpRequestExecutor _requestExecutor;
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MediaServerWatchdog));

        private TimeSpan DelayBetweenMediaServerChecks { get; } = TimeSpan.FromSeconds(10);
        /// <summary>
        /// This flag is never reset, so later ListeningChanged events, including those raised by
        /// the watchdog's own restarts, do not start more loops.
        /// </summary>
        private bool _watchdogStarted;

        public MediaServerWatchdog(MediaServerBase mediaServer, IHttpRequestExecutor requestExecutor)
        {
            this._mediaServer = mediaServer;
            this._requestExecutor = requestExecutor;

            _mediaServer.ListeningChanged += HandleListeningChanges;
        }

        private void StartWatchdog()
        {
            if (!_watchdogStarted)
            {
                _watchdogStarted = true;
                // Start watchdog without waiting ...
                // ReSharper disable once ExplicitCallerInfoArgument
                BackgroundTask.RunNonBlocking(MonitorMediaServerAsync(), exc =>
                {
                    // This runs only if the loop itself faults, because each check catches its own
                    // exceptions. After that, no further checks happen.
                    _logger.Warn(exc, "Failure while monitoring the MediaServer");
                });
            }
        }

        private void HandleListeningChanges(object sender, EventArgs e)
        {
            _logger.Debug(() => $"MediaServer changes to listening prefix[{_mediaServer.ListeningOnPrefix} - {(_mediaServer.IsListening ? string.Empty : "not ")} listening]");
            StartWatchdog();
        }

        private async Task MonitorMediaServerAsync()
        {
            while (true)
            {
                // The delay comes before the check, so the first check runs 10 seconds after the
                // first listening change.
                await Task.Delay(DelayBetweenMediaServerChecks).ConfigureAwait(false);
                await CheckMediaServerAndRestartIfNecessaryAsync().ConfigureAwait(false);
            }
        }

        private async Task CheckMediaServerAndRestartIfNecessaryAsync()
        {
            // A server that is not listening is restarted without sending a request, since the
            // endpoint could not answer anyway.
            if (!_mediaServer.IsListening)
            {
                RestartMediaServer("Server not listening");
                return;
            }

            try
            {
                var request = new HttpRequestMessage(HttpMethod.Get, _mediaServer.DiagnosticsEndpoint);
                _logger.Debug(() => $"Testing diagnostics endpoint: {request.RequestUri}");
                // The response is disposed after its status is read. Any status outside 2xx counts
                // as a failure.
                using (var response = await _requestExecutor.SendAsync(request))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        RestartMediaServer("Bad statuscode returned from diagnostics endpoint");
                    }
                }
            }
            catch (WebException e)
            {
                RestartMediaServer($"Caught WebException [{e.Message}]");
            }
            catch (Exception e)
            {
                RestartMediaServer($"Caught Exception [{e.Message}]");
            }
        }

        private void RestartMediaServer(string restartReason)
        {
            _logger.Info($"Restarting MediaServer - reason: {restartReason}");

            // Listening is stopped before ListenAsync is started again, so a server that is
            // half-running gets a full restart.
            _mediaServer.StopListening();
            // ReSharper disable once ExplicitCallerInfoArgument
            BackgroundTask.RunNonBlocking(_mediaServer.ListenAsync(CancellationToken.None), true);
        }
    }
}
