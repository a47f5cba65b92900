using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using OneApp.Cloud;
using OneApp.Cloud.Exceptions;
using OneApp.Cloud.Http.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Services;
using Xunit;

namespace OneApp.Tests.Cloud;

public class CloudFailureTests
{
    [Fact]
    public async Task RefusedTokenSignalsNotAuthenticatedWithTheTokenSentAndTheBodysErrorCode()
    {
        var hub = new TinyMessengerHub();
        var refused = new List<string>();
        hub.Subscribe<NotAuthenticatedMessage>(m => refused.Add(m.AccessToken));
        var request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/api/v1/user");
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", "token-1");

        var e = await Assert.ThrowsAsync<HttpUnauthorizedException>(() =>
            new CloudPostExecutionStrategy(hub).HandleNonSuccessStatusCodeRetrievedAsync(Answer(request, HttpStatusCode.Unauthorized, "{\"errorCode\":\"Error_TokenExpired\"}")));

        Assert.Equal(new[] { "token-1" }, refused);
        Assert.Equal("Error_TokenExpired", e.ErrorCode);
    }

    [Fact]
    public async Task OtherFailuresCarryStatusAndErrorCodeAndSignalNothing()
    {
        var hub = new TinyMessengerHub();
        var refused = 0;
        hub.Subscribe<NotAuthenticatedMessage>(_ => refused++);
        var strategy = new CloudPostExecutionStrategy(hub);
        var unsigned = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/api/v1/user");

        var conflict = await Assert.ThrowsAsync<CloudResponseException>(() => strategy.HandleNonSuccessStatusCodeRetrievedAsync(
            Answer(new HttpRequestMessage(HttpMethod.Post, "http://127.0.0.1/api/v1/user"), HttpStatusCode.Conflict, "{\"errorCode\":\"Error_EmailAlreadyInUse\"}")));
        var notJson = await Assert.ThrowsAsync<CloudResponseException>(() => strategy.HandleNonSuccessStatusCodeRetrievedAsync(
            Answer(unsigned, HttpStatusCode.InternalServerError, "<html>down</html>")));
        await Assert.ThrowsAsync<HttpUnauthorizedException>(() => strategy.HandleNonSuccessStatusCodeRetrievedAsync(
            Answer(unsigned, HttpStatusCode.Unauthorized, "")));

        Assert.Equal(HttpStatusCode.Conflict, conflict.StatusCode);
        Assert.Equal("Error_EmailAlreadyInUse", conflict.ErrorCode);
        Assert.Null(notJson.ErrorCode);
        Assert.Equal(0, refused);
    }

    private static HttpResponseMessage Answer(HttpRequestMessage request, HttpStatusCode status, string body) =>
        new(status) { RequestMessage = request, Content = new StringContent(body, Encoding.UTF8) };
}
