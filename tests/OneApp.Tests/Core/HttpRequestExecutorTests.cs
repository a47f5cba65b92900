using System.Net;
using System.Net.Http;
using System.Text;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Models.Http;
using Polly;
using Xunit;

namespace OneApp.Tests.Core;

public class HttpRequestExecutorTests
{
    private sealed class Handler(Func<HttpRequestMessage, HttpResponseMessage> respond) : HttpMessageHandler
    {
        public List<HttpRequestMessage> Requests { get; } = [];

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Requests.Add(request);
            HttpResponseMessage response = respond(request);
            response.RequestMessage = request;
            return Task.FromResult(response);
        }
    }

    private sealed class ClientFactory(HttpMessageHandler handler) : IHttpClientFactory
    {
        public HttpClient GetHttpClient(bool prefersWifi, TimeSpan timeout, bool closeConnection = false) => new(handler, false);
    }

    private sealed class CountingPreExecution : IPreExecutionStrategy
    {
        public int Count { get; private set; }

        public Task FirePreExecutionAsync(HttpRequestMessage requestMessage)
        {
            Count++;
            requestMessage.Headers.Add("X-Attempt", Count.ToString());
            return Task.CompletedTask;
        }
    }

    public class Item
    {
        public string Name { get; set; }
    }

    private static HttpResponseMessage Json(HttpStatusCode code, string json) =>
        new(code) { Content = new StringContent(json, Encoding.UTF8, "application/json") };

    [Fact]
    public async Task GetDeserialisesTheBodyAndPostSendsTheContentAsJson()
    {
        string postedBody = null;
        var handler = new Handler(request =>
        {
            postedBody = request.Content?.ReadAsStringAsync().Result;
            return Json(HttpStatusCode.OK, "{\"name\":\"Kitchen\"}");
        });
        var executor = new HttpRequestExecutor(new ClientFactory(handler));

        Item got = await executor.GetAsync<Item>(new Request("http://127.0.0.1/api/item"));
        await executor.PostAsync<Item>(new RequestWithContent<Item>("http://127.0.0.1/api/item", new Item { Name = "Hall" }));

        Assert.Equal("Kitchen", got.Name);
        Assert.Equal("{\"name\":\"Hall\"}", postedBody);
        Assert.Equal(HttpMethod.Post, handler.Requests[1].Method);
    }

    [Fact]
    public async Task FailedCallsGiveNoBodyAndAFalsePut()
    {
        var handler = new Handler(_ => Json(HttpStatusCode.NotFound, "{\"name\":\"error page\"}"));
        var executor = new HttpRequestExecutor(new ClientFactory(handler));

        Assert.Null(await executor.GetAsync<Item>(new Request("http://127.0.0.1/api/item")));
        Assert.False(await executor.PutAsync(new Request("http://127.0.0.1/api/item")));
    }

    [Fact]
    public async Task EachRetryBuildsAFreshMessageAndFiresThePreExecutionStrategyAgain()
    {
        int calls = 0;
        var handler = new Handler(_ => ++calls == 1 ? throw new HttpRequestException("down") : Json(HttpStatusCode.OK, "{\"name\":\"ok\"}"));
        var executor = new HttpRequestExecutor(new ClientFactory(handler));
        var pre = new CountingPreExecution();
        var request = new Request("http://127.0.0.1/api/item")
        {
            Policy = Policy.Handle<HttpRequestException>().RetryAsync(1),
            PreRequestExecutionStrategy = pre
        };

        Item got = await executor.GetAsync<Item>(request);

        Assert.Equal("ok", got.Name);
        Assert.Equal(2, pre.Count);
        Assert.NotSame(handler.Requests[0], handler.Requests[1]);
        Assert.Equal("2", handler.Requests[1].Headers.GetValues("X-Attempt").Single());
    }

    [Fact]
    public async Task SendAsyncRetriesTheCallersMessageAfterATransientFailure()
    {
        int calls = 0;
        var handler = new Handler(_ => ++calls == 1 ? throw new HttpRequestException("down") : Json(HttpStatusCode.OK, "{}"));
        var executor = new HttpRequestExecutor(new ClientFactory(handler));

        using var response = await executor.SendAsync(new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/api/item"),
            Policy.Handle<HttpRequestException>().RetryAsync(1));

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal(2, calls);
    }
}
