/*
 * Sends batches of analytics events to the cloud API as newline-separated JSON, with one compact
 * object per event. SendDataAsync has BuildJsonPayload turn the events into text, encodes it as
 * UTF-8 and posts it to the configured base URL with /api/v1/analytics appended. Each request
 * carries a pre-execution strategy built from the currently stored access token and the device
 * information. The token storage and device providers are held as Lazy values and are only
 * resolved once a non-empty batch is sent. A null or empty batch returns true without any request;
 * otherwise the result is the server's Result flag, or false when there is no response.
 */
using System.Collections;
using System.Globalization;
using System.Text;
using OneApp.Cloud.DTO;
using OneApp.Cloud.Models.Base;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Http;
using OneApp.Core.Models.Product.Analytics;
using OneApp.Utilities.Extensions;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization.Metadata;

namespace OneApp.Cloud.Extensions;

/// <summary>
/// Represents an analytics API client.
/// </summary>
/// <seealso cref="IAnalyticsHttpClient" />
public class AnalyticsHttpClient : IAnalyticsHttpClient
{
    /// <summary>
    /// These Lazy values are first read in SendDataAsync, after the payload has been built, so a
    /// null or empty batch never forces them to be created.
    /// </summary>
    private readonly Lazy<IDeviceInfoProvider> _deviceInfoProvider;
    private readonly Lazy<IAccessTokenStorage> _accessTokenStorage;
    private readonly Lazy<CoreDeviceInformation> _deviceInformation;
    private IDeviceInfoProvider DeviceInfoProvider => _deviceInfoProvider.Value;
    private CoreDeviceInformation DeviceInformation => _deviceInformation.Value;

    private IAccessTokenStorage AccessTokenStorage => _accessTokenStorage.Value;

    private readonly IHttpRequestExecutor _httpRequestExecutor;

    private readonly string _apiUrl;

    /// <summary>
    /// Initializes a new instance of the <see cref="AnalyticsHttpClient" /> class.
    /// </summary>
    /// <param name="httpRequestExecutor">A <see cref="IHttpRequestExecutor"/> to execute requests with.</param>
    /// <param name="configuration">A <see cref="ICloudConfiguration"/> used to get urls when requesting content.</param>
    public AnalyticsHttpClient(IHttpRequestExecutor httpRequestExecutor, ICloudConfiguration configuration,
        Lazy<IDeviceInfoProvider> deviceInfoProvider, Lazy<IAccessTokenStorage> accessTokenStorage, Lazy<CoreDeviceInformation> deviceInformation)
    {
        _deviceInfoProvider = deviceInfoProvider;
        _accessTokenStorage = accessTokenStorage;
        _deviceInformation = deviceInformation;
        // Only the executor is null-checked; the three Lazy arguments are stored unchecked, and
        // configuration must be non-null because BaseUrl is read right away.
        _httpRequestExecutor = httpRequestExecutor.ThrowIfParameterIsNull(nameof(httpRequestExecutor));
        // The base URL is read once at construction, and every request goes to this value with
        // /api/v1/analytics appended.
        _apiUrl = configuration.BaseUrl;
    }
    
    /// <summary>
    /// Sends a list of analytics data
    /// </summary>
    public async Task<bool> SendDataAsync(IEnumerable<AnalyticsEvent>? items)
    {
        // A null batch counts as success and sends nothing.
        if (items == null) return true;

        var jsonBuilder = BuildJsonPayload(items);

        // An empty sequence produces an empty builder, which also returns true without a request.
        if (jsonBuilder.Length == 0)
            return true;

        // Two events give two JSON lines, each ending in Environment.NewLine, and the whole text
        // is encoded as UTF-8 bytes.
        var data = Encoding.UTF8.GetBytes(jsonBuilder.ToString());

        var request = new RequestWithContent<HttpContent>(
            _apiUrl + "/api/v1/analytics",
            new ByteArrayContent(data))
        {
            PreRequestExecutionStrategy = new CloudPreExecutionStrategy(
                AccessTokenStorage.AccessToken, DeviceInfoProvider, DeviceInformation)
        };

        var response = await _httpRequestExecutor.PostAsync<ResultDto>(request).ConfigureAwait(false);

        // A null response or a null Result both map to false.
        return response?.Result ?? false;
    }

    /// <summary>
    /// Writes each event as one JSON object per line, with the five fixed fields first and then any
    /// extra properties.
    /// </summary>
    private static StringBuilder BuildJsonPayload(IEnumerable<AnalyticsEvent>? items)
    {
        var jsonBuilder = new StringBuilder();
        foreach (var e in items)
        {
            var eventJson = new JsonObject
            {
                ["eventName"] = e.EventName,
                ["serialNumber"] = e.DeviceId,
                ["swVersion"] = e.SwVersion,
                ["time"] = e.Time.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture),
                ["typeNumber"] = e.TypeNumber
            };

            if (e.Properties != null)
            {
                foreach (var prop in e.Properties)
                {
                    // JsonObject.Add throws ArgumentException on a duplicate key, so a property
                    // named like a fixed field such as "time" makes the whole send throw.
                    eventJson.Add(prop.Key, prop.Value);
                }
            }

            // Compact output keeps every event on a single line, which is what separates one event
            // from the next in the payload.
            jsonBuilder.AppendLine(eventJson.ToJsonString(new JsonSerializerOptions { WriteIndented = false }));
        }

        return jsonBuilder;
    }
}
