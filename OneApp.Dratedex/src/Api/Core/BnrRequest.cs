/*
 * Wraps one prepared HTTP call to a product: the constructor serializes the body once,
 * ExecuteAsync picks a Polly policy and runs the call through it, and each attempt builds a fresh
 * HttpRequestMessage that BnrProtocolApi sends and parses with the stored unwrap count. Failures,
 * including those the policy rethrows, come back as a failed BnrResponse rather than as an
 * exception.
 */
using Polly;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using OneApp.Dratedex.Extensions;
using OneApp.Logging;

namespace OneApp.Dratedex.Api.Core
{
    public class BnrRequest<T> where T : IBnrObject
    {
        private readonly BnrProtocolApi _protocolApi;
        private readonly HttpMethod _httpMethod;
        private readonly int _unwrapCount;
        private StringContent _httpContent;

        private static readonly ILogger _logger = LoggerFactory.CreateLogger("BnrRequest");

        internal BnrRequest(
            BnrProtocolApi protocolApi, int unwrapCount, HttpMethod httpMethod, Uri uri, object body)
        {
            _protocolApi = protocolApi;
            _unwrapCount = unwrapCount;
            _httpMethod = httpMethod;
            Uri = uri;
            _httpContent = null;

            // A body is serialized for every method other than GET and DELETE, even when body is
            // null, and for GET or DELETE only when a body is given.
            if ((httpMethod != HttpMethod.Get && httpMethod != HttpMethod.Delete) || body != null)
            {
                var serializedBody = BnrJsonParser.SerializeObject(body);
                _httpContent = new StringContent(serializedBody, System.Text.Encoding.UTF8, "application/json");
                // Products with this capability get a Content-Type without the charset parameter,
                // so "application/json" is sent instead of "application/json; charset=utf-8".
                if (protocolApi.ProductType.Capabilities.BnrCapabilities.RemoveCharSetFromContentTypeInBnr)
                {
                    if (_httpContent.Headers.ContentType != null)
                        _httpContent.Headers.ContentType.CharSet = null;
                }
            }
        }

        public Uri Uri { get; }

        /// <summary>
        /// With retryCount at 0 the default policy is used; otherwise backOffMillisecond is passed both
        /// as the first delay and as the step between retries, or with useExponentialBackoff as the
        /// first delay that doubles on every retry.
        /// </summary>
        public Task<BnrResponse<T>> ExecuteAsync(int retryCount = 0, int backOffMillisecond = 100, bool retryOnBnrResponseError = false, bool useExponentialBackoff = false)
        {
            async Task<BnrResponse<T>> ExecuteRequest()
            {
                // BuildRequest runs inside the delegate so every retry sends its own request
                // message.
                return await _protocolApi.ExecuteAsync<T>(BuildRequest(), _unwrapCount).ConfigureAwait(false);
            }
            return ExecuteWith(ExecuteRequest);

            async Task<BnrResponse<T>> ExecuteWith(Func<Task<BnrResponse<T>>> executeRequest)
            {
                AsyncPolicy<BnrResponse<T>> policy;
                LogRequest();
                // Only a retryCount of exactly 0 selects the default policy; any other value,
                // negative included, selects the retrying policy.
                policy = retryCount == 0
                    ? BnrPolicyFactory.GetDefault<T>()
                    : BnrPolicyFactory.GetHttpRetryingPolicy<T>(
                        _protocolApi.ProductInfo, backOffMillisecond, retryCount, backOffMillisecond,
                        retryOnBnrResponseError, useExponentialBackoff);
                try
                {
                    return await policy.ExecuteAsync(executeRequest);
                }
                catch (Exception e)
                {
                    _logger.Warn($"Failed to execute BnrRequest against {Uri}, error type: {e.GetType().Name} message: {e.Message}");
                    // The exception is logged and turned into a failed response carrying the URI,
                    // so callers check IsSuccessful instead of catching.
                    return BnrResponse<T>.CreateFromException(Uri, e);
                }
            }
        }

        private HttpRequestMessage BuildRequest()
        {
            var request = new HttpRequestMessage(_httpMethod, Uri);
            if (_httpContent != null)
            {
                request.Content = _httpContent;
            }

            // For DELETE, the content is replaced with an empty JSON body, discarding any body set
            // earlier, and the replacement stays in _httpContent for later attempts.
            if (_httpMethod == HttpMethod.Delete)
            {
                _httpContent = new StringContent(string.Empty, System.Text.Encoding.UTF8, "application/json");
                if (_protocolApi.ProductType.Capabilities.BnrCapabilities.RemoveCharSetFromContentTypeInBnr)
                {
                    if (_httpContent.Headers.ContentType != null)
                        _httpContent.Headers.ContentType.CharSet = null;
                }
            }

            request.Content = _httpContent;
            return request;
        }

        private async void LogRequest()
        {
            // Reads the body text only for the debug log; the caller does not await this method.
            var content = _httpContent != null ? await _httpContent.ReadAsStringAsync() : string.Empty;
            _logger.Debug(() => $"Bnr request {_httpMethod} {Uri}\n{content}");
        }
    }
}
