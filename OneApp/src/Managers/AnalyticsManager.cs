/*
 * Buffers analytics events in memory and sends them in batches of at most ten to the analytics
 * HTTP client. Events arrive through direct Enqueue calls and through messenger hub subscriptions
 * for sign-in, sign-out, Deezer authentication failure and generic analytics messages; each
 * accepted message is stamped with device, OS and session data before being queued.
 * CheckIfTimeToProcess runs after every enqueue, from the timer and from Flush. Under one static
 * lock it decides whether to take a batch off the queue and hand it to a background send.
 * Disposing stops the timer.
 */
using System.Text.Json.Nodes;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.Analytics;
using OneApp.Logging;
using OneApp.Sources.Deezer.Models.Message;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Timers;
using Timer = OneApp.Utilities.Timers.Timer;

namespace OneApp.Managers
{
    public class AnalyticsManager : IAnalyticsManager, IDisposable
    {
        private const string OsToken = "OS";
        private const string OsVersion = "OSVersion";
        private const string Manufacturer = "Manufacturer";
        private const string Model = "Model";
        private const string Session = "Session";
        private const string SessionLength = "SessionLength";
        /// <summary>
        /// A flush starts once the queue holds more than this many events, and each flush takes at
        /// most this many.
        /// </summary>
        private const int MaxAnalyticsEventsBeforeFlush = 10;
        /// <summary>
        /// The same value times 1000, that is 30000, is passed as both timing arguments of the
        /// timer.
        /// </summary>
        private const int MaxAnalyticsEventBufferTimeInSec = 30;

        private readonly Timer _timer;
        private readonly Lazy<ITinyMessengerHub> _messengerHub;
        private readonly Lazy<IDeviceInfoProvider> _deviceInfoProvider;
        private readonly Lazy<IAnalyticsHttpClient> _analyticsHttpClient;
        private readonly Lazy<IApplicationEvents> _applicationEvents;
        private readonly Lazy<IFeatureFlagManager> _featureFlagManager;

        /// <summary>
        /// Static, so every instance shares it; it guards _queue and _lastFlush.
        /// </summary>
        private static readonly Lock _globalLock = new();
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AnalyticsManager));
        private readonly Guid _sessionId = Guid.NewGuid();
        /// <summary>
        /// Start point for the SessionLength property; an event enqueued 90 s after construction
        /// carries 90.
        /// </summary>
        private readonly DateTime _sessionStart = DateTime.UtcNow;

        private readonly List<AnalyticsEvent> _queue = [];
        /// <summary>
        /// An old enough value lets a non-empty queue flush even when it holds ten or fewer events.
        /// </summary>
        private DateTime _lastFlush = DateTime.UtcNow;

        public AnalyticsManager(
            Lazy<ITinyMessengerHub> messengerHub,
            Lazy<IDeviceInfoProvider> deviceInfoProvider,
            Lazy<IAnalyticsHttpClient> analyticsHttpClient,
            Lazy<IApplicationEvents> applicationEvents,
            Lazy<IFeatureFlagManager> featureFlagManager)
        {
            _messengerHub = messengerHub;
            _deviceInfoProvider = deviceInfoProvider;
            _analyticsHttpClient = analyticsHttpClient;
            _applicationEvents = applicationEvents;
            _featureFlagManager = featureFlagManager;

            // Using messages to avoid circular dependencies between CloudManager and AnalyticsHttpClient
            MessengerHub.Subscribe<SignedOutMessage>(_ => Enqueue(AnalyticTypes.SignedOut));
            MessengerHub.Subscribe<SignedInMessage>(_ => Enqueue(AnalyticTypes.SignedIn));
            MessengerHub.Subscribe<DeezerAuthenticationFailedMessage>(_ => Enqueue(AnalyticTypes.DeezerAuthenticationFailed));
            MessengerHub.Subscribe<AnalyticsMessage>(Enqueue);

            // The timer runs the check without forcing, so a partly filled queue can still leave
            // after 30 s since the last flush even if no further events arrive.
            _timer = new Timer(_ => CheckIfTimeToProcess(), null, MaxAnalyticsEventBufferTimeInSec * 1000, MaxAnalyticsEventBufferTimeInSec * 1000);
        }

        private ITinyMessengerHub MessengerHub => _messengerHub.Value;

        private IDeviceInfoProvider DeviceInfoProvider => _deviceInfoProvider.Value;

        private IAnalyticsHttpClient AnalyticsHttpClient => _analyticsHttpClient.Value;

        private IApplicationEvents ApplicationEvents => _applicationEvents.Value;

        private IFeatureFlagManager FeatureFlagManager => _featureFlagManager.Value;

        public void Enqueue(AnalyticTypes eventType)
        {
            Enqueue(new AnalyticsMessage(eventType));
        }

        public void Enqueue(AnalyticsMessage message)
        {
            // Filtered events are dropped before the lock is taken or any device data is read.
            if (!IsEnabled(message))
            {
                return;
            }

            using Lock.Scope _ = _globalLock.EnterScope();
            var ev = new AnalyticsEvent
            {
                EventName = message.EventName,
                SwVersion = DeviceInfoProvider.VersionNumber,
                DeviceId = DeviceInfoProvider.DeviceId,
                Time = DateTime.UtcNow,
                TypeNumber = DeviceInfoProvider.AppTypeNumber,
                Properties = message.GetProperties ?? new Dictionary<string, JsonNode?>()
            };

            message.AddAdditionalBaseProperties(ev.Properties);
            // These keys go in with Add rather than the indexer, so the message's own properties
            // must not already hold them; on a Dictionary a repeated key throws.
            ev.Properties.Add(OsToken, DeviceInfoProvider.OS);
            ev.Properties.Add(OsVersion, DeviceInfoProvider.OSVersion);
            ev.Properties.Add(Manufacturer, DeviceInfoProvider.Manufacturer);
            ev.Properties.Add(Model, DeviceInfoProvider.Model);
            ev.Properties.Add(Session, _sessionId.ToString());
            ev.Properties.Add(SessionLength, (DateTime.UtcNow - _sessionStart).TotalSeconds);

            _queue.Add(ev);

            // Checked while still holding the lock, so the new event counts in the same decision.
            CheckIfTimeToProcess();
        }

        /// <summary>
        /// Pre-built events are queued as they are: no IsEnabled filter runs and no device or
        /// session properties are added.
        /// </summary>
        public void Enqueue(IEnumerable<AnalyticsEvent> events)
        {
            using Lock.Scope _ = _globalLock.EnterScope();
            _queue.AddRange(events);
            CheckIfTimeToProcess();
        }

        /// <summary>
        /// Forces a batch even below the thresholds, yet at most ten events leave per call; with an
        /// empty queue an empty batch is handed to the sender.
        /// </summary>
        public void Flush()
        {
            CheckIfTimeToProcess(true);
        }

        public void Dispose()
        {
            _timer?.Dispose();
        }

        /// <summary>
        /// Only the TelemetryPPRequestTooLargeForV1 type depends on the feature flag; every other
        /// event type passes.
        /// </summary>
        private bool IsEnabled(AnalyticsMessage message)
        {
            // The V2 endpoint is only used when Telemetry++ is too big
            return message.EventType != AnalyticTypes.TelemetryPPRequestTooLargeForV1 ||
                   FeatureFlagManager.SendCloudResponseAnalytics(EvaluationContext.WithoutProductContext);
        }

        private void CheckIfTimeToProcess(bool forceFlush = false)
        {
            using Lock.Scope _ = _globalLock.EnterScope();
            // Example: with 11 queued events the count test passes, 10 are taken and 1 stays. That
            // one leaves on a later check, once more than 30 s have passed since this flush or the
            // queue again exceeds ten.
            if (forceFlush || _queue.Count > MaxAnalyticsEventsBeforeFlush ||
                (_queue.Count > 0 && (DateTime.UtcNow.Subtract(_lastFlush).TotalSeconds > MaxAnalyticsEventBufferTimeInSec)))
            {
                List<AnalyticsEvent> items = [.. _queue.Take(MaxAnalyticsEventsBeforeFlush)];
                _queue.RemoveRange(0, items.Count);

                // Reset when the batch is taken, not when the send finishes, so the time rule
                // counts from the hand-off.
                _lastFlush = DateTime.UtcNow;
                BackgroundTask.RunNonBlocking(BackgroundSendingAsync(items), exception => _logger.Error(exception, $"Analytics Background Processing has failed: {exception.Message}"));
            }
        }

        private async Task BackgroundSendingAsync(IEnumerable<AnalyticsEvent> items)
        {
            try
            {
                // The batch was already removed from the queue, so in a demo account its events
                // are dropped unsent.
                if (ApplicationEvents.IsSignedIntoDemoAccount)
                {
                    return;
                }

                // A false result is only logged; the failed events are not put back in the queue.
                bool success = await AnalyticsHttpClient.SendDataAsync(items).ConfigureAwait(false);
                if (!success)
                {
                    _logger.Warn("Failed to send Analytics data to server.");
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Exception when send Analytics data to server. Msg: {e.Message}");
            }
        }
    }
}
