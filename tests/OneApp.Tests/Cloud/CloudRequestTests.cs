using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using OneApp.Cloud;
using OneApp.Cloud.Http.Cache;
using OneApp.Cloud.Http.Execution.Strategies;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Storage;
using Xunit;

namespace OneApp.Tests.Cloud;

public class CloudRequestTests
{
    [Fact]
    public async Task CloudRequestsCarryTheBearerTokenOnlyWhenThereIsOne()
    {
        var signedIn = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/api/v1/user");
        await new CloudPreExecutionStrategy("token-1").FirePreExecutionAsync(signedIn);
        var signedOut = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/api/v1/user");
        await new CloudPreExecutionStrategy(" ").FirePreExecutionAsync(signedOut);

        Assert.Equal("Bearer token-1", signedIn.Headers.Authorization?.ToString());
        Assert.Null(signedOut.Headers.Authorization);
        Assert.Equal("OneApp", signedOut.Headers.GetValues("X-RequestOrigin").Single());
    }

    [Fact]
    public async Task ETagCacheRevalidatesAndAnswersNotModifiedFromTheStoredCopy()
    {
        var cache = new ETagCache(new MemoryStorage());
        var strategy = new ETagCacheStrategy(cache, NotModifiedBehaviour.ReturnsCachedData);
        const string url = "http://127.0.0.1/api/v1/productmetadata/producttypes";

        var first = strategy.DecorateRequestMessage(new HttpRequestMessage(HttpMethod.Get, url));
        var fresh = Answer(first, HttpStatusCode.OK, "[{\"name\":\"A\"}]", "\"v1\"");
        var data = await strategy.HandleReponseContentAsync<List<Named>>(fresh, new Json());

        var second = strategy.DecorateRequestMessage(new HttpRequestMessage(HttpMethod.Get, url));
        var cached = await strategy.HandleReponseContentAsync<List<Named>>(Answer(second, HttpStatusCode.NotModified, "", null), new Json());

        Assert.False(first.Headers.Contains("If-None-Match"));
        Assert.Equal("A", data.Single().Name);
        Assert.Equal("\"v1\"", second.Headers.GetValues("If-None-Match").Single());
        Assert.Equal("A", cached.Single().Name);
        // Readers of the cache may take the body as another type of the same shape.
        Assert.Equal("A", cache.Get<List<Named>>(ETagCacheStrategy.GetKeyFromUri(new Uri(url))).Single().Name);
    }

    [Fact]
    public async Task NotModifiedGivesNullWhenTheCallerKeepsTheCopy()
    {
        var strategy = new ETagCacheStrategy(new ETagCache(new MemoryStorage()), NotModifiedBehaviour.ReturnsNull);
        var request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/icon.png");
        await strategy.HandleReponseContentAsync<Stream>(Answer(request, HttpStatusCode.OK, "png", "\"i1\""), new Json());

        var again = strategy.DecorateRequestMessage(new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/icon.png"));

        Assert.Equal("\"i1\"", again.Headers.GetValues("If-None-Match").Single());
        Assert.Null(await strategy.HandleReponseContentAsync<Stream>(Answer(again, HttpStatusCode.NotModified, "", null), new Json()));
    }

    private static HttpResponseMessage Answer(HttpRequestMessage request, HttpStatusCode status, string body, string eTag)
    {
        var response = new HttpResponseMessage(status) { RequestMessage = request, Content = new StringContent(body, Encoding.UTF8) };
        if (eTag != null)
        {
            response.Headers.ETag = new EntityTagHeaderValue(eTag);
        }

        return response;
    }

    public class Named
    {
        public string Name { get; set; }
    }

    private class Json : IHttpConverter
    {
        public string MediaType => "application/json";

        public Task<HttpContent> CreateContentAsync<T>(T bodyParameter) where T : class => throw new NotSupportedException();

        public async Task<T> DeserializeResponseAsync<T>(HttpContent content) where T : class =>
            JsonSerializer.Deserialize<T>(await content.ReadAsStringAsync(), new JsonSerializerOptions(JsonSerializerDefaults.Web));
    }

    private class MemoryStorage : IStorageService
    {
        private readonly Dictionary<string, string> _files = new();

        public void SaveInFile<T>(string fileName, T value) => _files[fileName] = JsonSerializer.Serialize(value);

        public T LoadFromFile<T>(string fileName) where T : class =>
            _files.TryGetValue(fileName, out var json) ? JsonSerializer.Deserialize<T>(json) : null;

        public bool DeleteFile(string fileName) => _files.Remove(fileName);

        public void SavePreference<T>(string key, T value) => throw new NotSupportedException();

        public T LoadPreference<T>(string key, T defaultValue = default) => throw new NotSupportedException();

        public bool DeletePreference(string key) => throw new NotSupportedException();

        public T LoadAndDeserializePreference<T>(string key, T defaultValue = default) => throw new NotSupportedException();

        public void SerializeAndSavePreference<T>(string key, T value) => throw new NotSupportedException();
    }
}
