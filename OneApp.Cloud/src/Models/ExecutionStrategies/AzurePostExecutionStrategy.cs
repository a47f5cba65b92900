/*
 * Handles logging after each HTTP response for cloud requests: it warns on failed status codes and
 * publishes a request analytics message through the messenger hub.
 */
using System.Net;
using System.Net.Http;
using OneApp.Cloud.Models.Analytics;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Http;
using OneApp.Core.Models.Http.ExecutionStrategies;
using OneApp.Logging;

namespace OneApp.Cloud.Models.ExecutionStrategies
{
    public class AzurePostExecutionStrategy : DefaultPostExecutionStrategy, IPostExecutionStrategy
    {
        /// <summary>
        /// Static, so one logger is shared by every instance.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("AzurePostExecutionStrategy");

        private readonly ITinyMessengerHub _messengerHub;

        public AzurePostExecutionStrategy(ITinyMessengerHub messengerHub)
        {
            _messengerHub = messengerHub;
        }

        public override bool ShouldRethrowHandleResponseExceptions => true;

        public override void LogResponse(Request request, HttpResponseMessage response, System.TimeSpan duration)
        {
            // 304 Not Modified is outside the success range but is the normal answer to
            // conditional requests, so it is excluded from warnings. Durations print with one
            // decimal, e.g. 12.345 ms as 12.3ms.
            if ((response.IsSuccessStatusCode == false) && (response.StatusCode != HttpStatusCode.NotModified))
            {
                _logger.Warn($"{response.RequestMessage?.Method} {response.RequestMessage?.RequestUri} returned {(int) response.StatusCode} in {duration.TotalMilliseconds:#.0}ms");
            }

            // Create may return null, in which case nothing is published.
            var analyticsMessage = CloudRequestAnalyticsMessage.Create(request.AnalyticsName,response, duration);
            if (analyticsMessage != null)
            {
                _messengerHub.PublishAsync(analyticsMessage);
            }
        }
    }
}
