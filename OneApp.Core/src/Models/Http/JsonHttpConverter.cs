using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Http;

namespace OneApp.Core.Models.Http;

/// <summary>
/// Writes and reads bodies as JSON with camel-case names, matching names without regard to case.
/// </summary>
public class JsonHttpConverter : IHttpConverter
{
    private static readonly JsonSerializerOptions _options = new(JsonSerializerDefaults.Web);

    public string MediaType => "application/json";

    public Task<HttpContent> CreateContentAsync<T>(T bodyParameter) where T : class
    {
        string json = JsonSerializer.Serialize(bodyParameter, bodyParameter?.GetType() ?? typeof(T), _options);
        HttpContent content = new StringContent(json, Encoding.UTF8);
        content.Headers.ContentType = new MediaTypeHeaderValue(MediaType) { CharSet = "utf-8" };
        return Task.FromResult(content);
    }

    public async Task<T> DeserializeResponseAsync<T>(HttpContent content) where T : class
    {
        string json = await content.ReadAsStringAsync();
        return string.IsNullOrWhiteSpace(json) ? null : JsonSerializer.Deserialize<T>(json, _options);
    }
}
