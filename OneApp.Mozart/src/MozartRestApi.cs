using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Models.Product;

namespace OneApp.Mozart;

/// <summary>
/// HTTP/JSON client of the product's REST interface (http://{ip}/api/v1/...). Each operation is one
/// request; a status other than 2xx throws <see cref="ApiException"/> (with the product's error body
/// as <see cref="MozartErrorModel"/> when it has one), which <see cref="MozartRequestExecutor"/> turns
/// into an unsuccessful response. The operations are in MozartRestApi.Operations.cs.
/// </summary>
internal partial class MozartRestApi
{
    private readonly HttpClient _httpClient;

    internal static readonly JsonSerializerOptions JsonOptions = CreateJsonOptions();

    public MozartRestApi(string baseUrl, HttpClient httpClient)
    {
        BaseUrl = baseUrl;
        _httpClient = httpClient;
    }

    /// <summary>
    /// "http://{ip}" of the product; <see cref="MozartRequestExecutor"/> rebuilds it from <see cref="ProductInfo"/> before each call.
    /// </summary>
    public string BaseUrl { get; set; }

    public ProductInfo ProductInfo { get; set; }

    internal static JsonSerializerOptions CreateJsonOptions()
    {
        var options = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            PropertyNameCaseInsensitive = true,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            NumberHandling = JsonNumberHandling.AllowReadingFromString,
        };
        options.Converters.Add(new JsonStringEnumConverter());
        return options;
    }

    /// <summary>
    /// Builds "path?name=value&amp;..." from the values that are not null.
    /// </summary>
    internal static string WithQuery(string path, params (string Name, object Value)[] query)
    {
        var parts = query
            .Where(q => q.Value != null)
            .Select(q => Uri.EscapeDataString(q.Name) + "=" + Uri.EscapeDataString(QueryValue(q.Value)))
            .ToList();
        return parts.Count == 0 ? path : path + "?" + string.Join("&", parts);
    }

    private static string QueryValue(object value) => value switch
    {
        bool b => b ? "true" : "false",
        Enum e => JsonSerializer.Serialize(e, e.GetType(), JsonOptions).Trim('"'),
        IFormattable f => f.ToString(null, System.Globalization.CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };

    /// <summary>
    /// Escapes one path segment (ids, addresses).
    /// </summary>
    internal static string Segment(object value) => Uri.EscapeDataString(QueryValue(value));

    internal async Task SendAsync(HttpMethod method, string path, object body, CancellationToken cancellationToken)
    {
        using var response = await SendRequestAsync(method, path, body, cancellationToken).ConfigureAwait(false);
        await ThrowIfFailedAsync(response).ConfigureAwait(false);
    }

    internal async Task<T> SendAsync<T>(HttpMethod method, string path, object body, CancellationToken cancellationToken)
    {
        using var response = await SendRequestAsync(method, path, body, cancellationToken).ConfigureAwait(false);
        await ThrowIfFailedAsync(response).ConfigureAwait(false);
        var text = response.Content == null ? null : await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
        if (string.IsNullOrWhiteSpace(text))
        {
            return default;
        }
        if (typeof(T) == typeof(string) && !text.TrimStart().StartsWith("\""))
        {
            // A plain-text answer (e.g. a key) is handed over as it is.
            return (T)(object)text;
        }
        try
        {
            return JsonSerializer.Deserialize<T>(text, JsonOptions);
        }
        catch (JsonException exception)
        {
            throw new ApiException("Could not deserialize the response body.", (int)response.StatusCode, text, Headers(response), exception);
        }
    }

    private async Task<HttpResponseMessage> SendRequestAsync(HttpMethod method, string path, object body, CancellationToken cancellationToken)
    {
        using var request = new HttpRequestMessage(method, BaseUrl.TrimEnd('/') + path);
        request.Headers.Accept.ParseAdd("application/json");
        if (body != null)
        {
            request.Content = new StringContent(JsonSerializer.Serialize(body, body.GetType(), JsonOptions), Encoding.UTF8, "application/json");
        }
        return await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
    }

    private static async Task ThrowIfFailedAsync(HttpResponseMessage response)
    {
        if (response.IsSuccessStatusCode)
        {
            return;
        }
        var status = (int)response.StatusCode;
        var text = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        MozartErrorModel error = null;
        try
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                error = JsonSerializer.Deserialize<MozartErrorModel>(text, JsonOptions);
            }
        }
        catch (JsonException)
        {
        }
        if (error != null)
        {
            throw new ApiException<MozartErrorModel>("The product answered with an error.", status, text, Headers(response), error, null);
        }
        throw new ApiException("The HTTP status code of the response was not expected (" + status + ").", status, text, Headers(response), null);
    }

    private static IReadOnlyDictionary<string, IEnumerable<string>> Headers(HttpResponseMessage response)
    {
        var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
        if (response.Content != null)
        {
            foreach (var header in response.Content.Headers)
            {
                headers[header.Key] = header.Value;
            }
        }
        return headers;
    }
}
