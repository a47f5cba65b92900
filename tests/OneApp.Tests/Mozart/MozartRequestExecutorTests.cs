using System.Net;
using System.Net.Http;
using System.Text;
using OneApp.Core.Models.Product;
using OneApp.Mozart;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>
/// The product's REST calls through MozartApi, answered in process by a handler.
/// </summary>
public class MozartRequestExecutorTests
{
    private sealed class Handler(Func<HttpRequestMessage, HttpResponseMessage> answer) : HttpMessageHandler
    {
        public List<string> Requests { get; } = new();

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Requests.Add(request.Method + " " + request.RequestUri);
            return Task.FromResult(answer(request));
        }
    }

    private static HttpResponseMessage Json(HttpStatusCode status, string json) =>
        new(status) { Content = new StringContent(json, Encoding.UTF8, "application/json") };

    private static MozartApi Api(Handler handler) =>
        new(new DiscoveredProduct { IpAddress = "127.0.0.1" }, new HttpClient(handler));

    [Fact]
    public async Task ASuccessfulAnswerIsTheResult()
    {
        var handler = new Handler(_ => Json(HttpStatusCode.OK, "{\"level\":{\"level\":20}}"));

        var response = await Api(handler).SoundApi.GetVolumeState();

        Assert.True(response.IsSuccessful);
        Assert.Equal(20, response.Result.Level.Level);
        Assert.Equal("GET http://127.0.0.1/api/v1/current/volume", Assert.Single(handler.Requests));
    }

    [Fact]
    public async Task AnErrorStatusIsAnUnsuccessfulResponseFromTheProduct()
    {
        var handler = new Handler(_ => Json(HttpStatusCode.NotFound, "{\"errorMessage\":\"no such thing\"}"));

        var response = await Api(handler).SoundApi.GetVolumeState();

        Assert.False(response.IsSuccessful);
        Assert.Equal(404, response.ResponseError.StatusCode);
        Assert.True(response.ResponseError.DidReachProduct);
    }

    [Fact]
    public async Task TooManyRequestsIsRetried()
    {
        var calls = 0;
        var handler = new Handler(_ => ++calls == 1
            ? Json(HttpStatusCode.TooManyRequests, "")
            : Json(HttpStatusCode.OK, "{\"level\":{\"level\":5}}"));

        var response = await Api(handler).SoundApi.GetVolumeState();

        Assert.True(response.IsSuccessful);
        Assert.Equal(2, calls);
    }

    [Fact]
    public async Task ARoomCompensationIsJudgedByTheRunItStartedNotTheOneBefore()
    {
        // Reads 1 (before the start) and 2 still show the earlier run that failed; then the new run runs and succeeds.
        var reads = 0;
        string Info(string state, string error, int second) =>
            $"{{\"lastRun\":{{\"state\":\"{state}\",\"error\":\"{error}\",\"timeStamp\":\"2024-01-01T00:00:0{second}Z\"}},\"lastResult\":{{\"timeStamp\":\"2024-01-01T00:00:00Z\"}},\"type\":{{\"value\":\"advanced\"}}}}";
        var api = Api(new Handler(request => Json(HttpStatusCode.OK,
            request.Method == HttpMethod.Get && request.RequestUri!.AbsolutePath.EndsWith("room/compensation")
                ? ++reads switch { <= 2 => Info("error", "internalError", 1), 3 => Info("running", "noError", 2), _ => Info("done", "noError", 3) }
                : "{\"microphoneState\":{\"value\":\"on\"},\"microphoneSwitchState\":{\"value\":\"on\"}}")));
        var manager = new OneApp.Mozart.Managers.Sound.MozartRoomCompensationManager(new ProductInfo(), api.RoomCompensationApi, api.PowerApi,
            new OneApp.Mozart.Notifications.MozartNotificationHandler(new ProductInfo(), null!, null!));

        Assert.Equal(OneApp.Core.Models.Product.RoomCompensation.RoomCompensationProcessState.VisualizeEndResult,
            await manager.RunRoomCompensationAsync(CancellationToken.None));
    }

    [Fact]
    public async Task AFailedConnectionRaisesTimeoutHappened()
    {
        var executor = new MozartRequestExecutor(new DiscoveredProduct { IpAddress = "127.0.0.1" },
            new HttpClient(new Handler(_ => throw new HttpRequestException("refused"))));
        var timeouts = 0;
        executor.TimeoutHappened += (_, _) => timeouts++;

        var response = await executor.Execute(api => api.PostStandbyAsync());

        Assert.False(response.IsSuccessful);
        Assert.False(response.ResponseError.DidReachProduct);
        Assert.Equal(1, timeouts);
    }
}
