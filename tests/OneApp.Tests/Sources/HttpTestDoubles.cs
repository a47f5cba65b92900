using System.Net.Http;
using OneApp.Core.Interfaces.Http;

namespace OneApp.Tests.Sources;

/// <summary>
/// Answers the app's HTTP requests in the test instead of a server, and records them.
/// </summary>
internal sealed class RecordingHandler(Func<HttpRequestMessage, HttpResponseMessage> respond) : HttpMessageHandler
{
    public List<(HttpRequestMessage Request, string Body)> Requests { get; } = [];

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        Requests.Add((request, request.Content == null ? null : await request.Content.ReadAsStringAsync(cancellationToken)));
        HttpResponseMessage response = respond(request);
        response.RequestMessage = request;
        return response;
    }
}

internal sealed class HandlerClientFactory(HttpMessageHandler handler) : IHttpClientFactory
{
    public HttpClient GetHttpClient(bool prefersWifi, TimeSpan timeout, bool closeConnection = false) => new(handler, false);
}
