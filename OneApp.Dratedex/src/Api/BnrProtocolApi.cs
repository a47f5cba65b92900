/*
 * Wraps one product's HTTP API: the constructor configures the shared request executor, resolves
 * the product type and builds a Root, whose sub-APIs are exposed through pass-through properties.
 * Requests go through ExecuteAsync, which sends them with the default policy, logs selected
 * responses, checks the response against the product and parses it into a BnrResponse. Instances
 * compare equal by the product Id.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Input;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Device;
using OneApp.Dratedex.Api.Home;
using OneApp.Dratedex.Api.Content;
using OneApp.Dratedex.Api.Zone;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Models.Product;
using OneApp.Dratedex.Helpers;
using OneApp.Dratedex.Api.Security;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.Dratedex.Factories;
using OneApp.Dratedex.Api.OneWay;

namespace OneApp.Dratedex.Api
{
    public class BnrProtocolApi : IEquatable<BnrProtocolApi>
    {
        private readonly IHttpRequestExecutor _httpRequestExecutor;
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("BnrProtocolApi");
        public string Id => ProductInfo?.Id;
        public ProductInfo ProductInfo { get; }
        public ProductType ProductType { get; }
        public DeviceApi DeviceApi => Root.DeviceApi;
        public HomeApi HomeApi => Root.HomeApi;
        public ContentApi ContentApi => Root.ContentApi;
        public ZoneApi ZoneApi => Root.ZoneApi;
        public CommandsApi CommandsApi => ZoneApi?.CommandsApi;
        public SecurityApi SecurityApi => Root?.SecurityApi;
        public OneWayApi OneWayApi => Root?.OneWayApi;
        public InputApi InputApi => Root?.InputApi;
        public Root Root { get; }

        /// <summary>
        /// Sets PrefersWifi and an 11-second timeout on the executor it is given; a null executor
        /// or null productInfo throws, and a null productType falls back to the factory lookup.
        /// </summary>
        public BnrProtocolApi(ProductInfo productInfo, IHttpRequestExecutor httpRequestExecutor, ProductType productType = null)
        {
            _httpRequestExecutor = httpRequestExecutor.ThrowIfParameterIsNull(nameof(httpRequestExecutor));
            _httpRequestExecutor.PrefersWifi = true;
            _httpRequestExecutor.Timeout = TimeSpan.FromSeconds(11);

            ProductInfo = productInfo.ThrowIfParameterIsNull(nameof(ProductInfo));
            ProductType = productType ?? DratedexProductTypeFactory.GetByProductInfo(ProductInfo);
            // Root is built last because it receives this instance, so ProductInfo and ProductType
            // are already assigned by then.
            Root = Root.BuildInstance(this);
        }

        public Uri GetHttpBaseUri()
        {
            return ProductInfo?.HttpDeviceUrl;
        }

        public Uri GetAbsoluteUrl(string relativeUri)
        {
            return ProductInfo.GetAbsoluteHttpUri(relativeUri);
        }

        public override string ToString()
        {
            return ProductInfo?.LogName ?? "?";
        }

        /// <summary>
        /// Equality and the hash code both depend only on Id, so they stay consistent; a null Id
        /// hashes to 0.
        /// </summary>
        public bool Equals(BnrProtocolApi other)
        {
            return Id == other?.Id;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BnrProtocolApi);
        }

        public override int GetHashCode()
        {
            return Id?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// unwrapCount is passed straight to BnrResponse parsing, and the response is disposed once
        /// parsing completes.
        /// </summary>
        internal async Task<BnrResponse<T>> ExecuteAsync<T>(HttpRequestMessage requestMessage, int unwrapCount)
                where T : IBnrObject
        {
            try
            {
                // Asks the device to close the connection after each response.
                requestMessage.Headers.Add("Connection", "close");
                using (HttpResponseMessage response = await _httpRequestExecutor.SendAsync(requestMessage, BnrPolicyFactory.GetDefault()))
                {
                    if (ShouldLogResponse(response.RequestMessage, response.StatusCode))
                    {
                        _logger.Info($"{response.RequestMessage?.Method} {response.RequestMessage?.RequestUri} returned {((int)response.StatusCode)}");
                    }

                    // Validation runs before parsing, so a response it rejects is never parsed.
                    DeviceJidEvaluator.ValidateResponse(response, ProductInfo, true);

                    return await BnrResponse<T>.ParseResponseAsync(response, this, unwrapCount);
                }
            }
            catch (Exception ex) when (ex is TaskCanceledException || ex is OperationCanceledException)
            {
                throw new BnrException(BnrErrorCode.Timeout, requestMessage?.RequestUri, true, ex.Message, ex);
            }
        }

        /// <summary>
        /// Checks whether response should be logged.
        /// Speaker volume and pointer move requests, successful responses and PUT requests are skipped.
        /// </summary>
        private bool ShouldLogResponse(HttpRequestMessage message, HttpStatusCode responseStatusCode)
        {
            // True only when the path is known and lacks the volume segment, so a request with a
            // null message or URI is never logged.
            bool isAmpVolumeRequest = (message?.RequestUri?.AbsolutePath.Contains("/RalvinexZone/Zone/Sound/Volume/Speaker/Level") == false);
            bool pointerMove = !(message?.RequestUri?.AbsolutePath.Contains("/RalvinexInput/PointerMove") == true);
            // A GET to another path returning 404 is logged, a PUT returning 500 is not, and no
            // 200 response is logged.
            bool notIgnoredResponse = responseStatusCode != HttpStatusCode.OK && message?.Method != HttpMethod.Put;

            return isAmpVolumeRequest
                && pointerMove
                && notIgnoredResponse;
        }
    }
}
