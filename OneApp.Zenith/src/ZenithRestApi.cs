using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using OneApp.Core.Models.Product;

namespace OneApp.Zenith;

/// <summary>
/// HTTP/JSON client of the product's REST API (the operations the app calls). Every call goes to
/// BaseUrl; a status other than 2xx throws ApiException, transport failures pass through.
/// </summary>
public class ZenithRestApi
{
    private static readonly JsonSerializerSettings _settings = new()
    {
        NullValueHandling = NullValueHandling.Ignore,
        Converters = { new StringEnumConverter() }
    };

    private readonly HttpClient _httpClient;

    public ZenithRestApi(string baseUrl, HttpClient httpClient)
    {
        BaseUrl = baseUrl;
        _httpClient = httpClient;
    }

    public string BaseUrl { get; set; }

    public ProductInfo ProductInfo { get; set; }

    public Task<ICollection<ZenithMediaDevice>> GetDevicesMediaListAsync(CancellationToken cancellationToken = default)
        => SendAsync<ICollection<ZenithMediaDevice>>(HttpMethod.Get, "api/v1/devices/media/list", null, cancellationToken);

    public Task PutDevicesMediaListAsync(ZenithMediaDeviceList body, CancellationToken cancellationToken = default)
        => SendAsync<object>(HttpMethod.Put, "api/v1/devices/media/list", body, cancellationToken);

    public Task PutDevicesMediaActiveAsync(ZenithMediaDevice body, CancellationToken cancellationToken = default)
        => SendAsync<object>(HttpMethod.Put, "api/v1/devices/media/active", body, cancellationToken);

    public Task DeleteDevicesMediaListAsync(CancellationToken cancellationToken = default)
        => SendAsync<object>(HttpMethod.Delete, "api/v1/devices/media/list", null, cancellationToken);

    public Task<ZenithProductInformation> GetProductInfoAsync(CancellationToken cancellationToken = default)
        => SendAsync<ZenithProductInformation>(HttpMethod.Get, "api/v1/product/info", null, cancellationToken);

    public Task SetProductFriendlyNameAsync(ZenithProductFriendlyName body, CancellationToken cancellationToken = default)
        => SendAsync<object>(HttpMethod.Put, "api/v1/product/friendlyName", body, cancellationToken);

    public Task<ZenithNetworkStatus> GetNetworkStatusAsync(CancellationToken cancellationToken = default)
        => SendAsync<ZenithNetworkStatus>(HttpMethod.Get, "api/v1/network/status", null, cancellationToken);

    public Task PutFactoryResetAsync(CancellationToken cancellationToken = default)
        => SendAsync<object>(HttpMethod.Put, "api/v1/power/factoryReset", null, cancellationToken);

    public Task PutRebootAsync(CancellationToken cancellationToken = default)
        => SendAsync<object>(HttpMethod.Put, "api/v1/power/reboot", null, cancellationToken);

    public Task<ZenithDiagnosticsBatteryValues> GetDiagnosticsBatteryAsync(CancellationToken cancellationToken = default)
        => SendAsync<ZenithDiagnosticsBatteryValues>(HttpMethod.Get, "api/v1/diagnostics/battery", null, cancellationToken);

    public Task<ZenithSoftwareUpdateStatus> GetSoftwareupdateStatusAsync(CancellationToken cancellationToken = default)
        => SendAsync<ZenithSoftwareUpdateStatus>(HttpMethod.Get, "api/v1/softwareupdate/status", null, cancellationToken);

    public Task<ZenithSoftwareUpdateSettings> GetSoftwareupdateSettingsAsync(CancellationToken cancellationToken = default)
        => SendAsync<ZenithSoftwareUpdateSettings>(HttpMethod.Get, "api/v1/softwareupdate/settings", null, cancellationToken);

    public Task<ZenithSoftwareUpdateSettings> SetSoftwareupdateSettingsAsync(ZenithSoftwareUpdateSettings body, CancellationToken cancellationToken = default)
        => SendAsync<ZenithSoftwareUpdateSettings>(HttpMethod.Put, "api/v1/softwareupdate/settings", body, cancellationToken);

    public Task PostSoftwareupdateCommandAsync(ZenithSwupdatecommand body, CancellationToken cancellationToken = default)
        => SendAsync<object>(HttpMethod.Post, "api/v1/softwareupdate/command", body, cancellationToken);

    private async Task<T> SendAsync<T>(HttpMethod method, string path, object body, CancellationToken cancellationToken)
    {
        using var request = new HttpRequestMessage(method, new Uri(BaseUrl.TrimEnd('/') + "/" + path));
        request.Headers.Accept.ParseAdd("application/json");
        if (body != null)
        {
            request.Content = new StringContent(JsonConvert.SerializeObject(body, _settings), Encoding.UTF8, "application/json");
        }

        using var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
        var content = response.Content == null ? null : await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
        {
            var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
            throw new ApiException("The HTTP status code of the response was not expected (" + (int)response.StatusCode + ").", (int)response.StatusCode, content, headers, null);
        }

        if (typeof(T) == typeof(object) || string.IsNullOrWhiteSpace(content))
        {
            return default;
        }

        try
        {
            return JsonConvert.DeserializeObject<T>(content, _settings);
        }
        catch (JsonException exception)
        {
            var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
            throw new ApiException("Could not deserialize the response body.", (int)response.StatusCode, content, headers, exception);
        }
    }
}
