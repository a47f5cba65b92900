using System.Net;
using System.Net.Http;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Models.Http;
using Polly.Retry;

namespace OneApp.Tests.Dratedex;

/// <summary>
/// Stands in for the HTTP executor under a Dratedex product's protocol API: each request's path is
/// answered with the JSON given for it (404 otherwise), and the requests are kept. onRequest may
/// change the answers, as the product's state changes with a request; respond may answer from the
/// request's body.
/// </summary>
internal sealed class FakeProductHttp(Dictionary<string, string> answers, Action<HttpMethod, string, Dictionary<string, string>>? onRequest = null,
    Func<HttpMethod, string, string?, string?>? respond = null) : IHttpRequestExecutor
{
    public List<(HttpMethod Method, string Path, string? Body)> Requests { get; } = [];

    public bool PrefersWifi { get; set; }

    public TimeSpan Timeout { get; set; }

    public async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, AsyncRetryPolicy policy = null, CancellationToken cancellationToken = default,
        IPreExecutionStrategy preExecutionStrategy = null, IPostExecutionStrategy postExecutionStrategy = null)
    {
        var path = request.RequestUri!.AbsolutePath;
        var body = request.Content == null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
        Requests.Add((request.Method, path, body));
        onRequest?.Invoke(request.Method, path, answers);

        var json = respond?.Invoke(request.Method, path, body);
        var found = json != null || answers.TryGetValue(path, out json);
        return new HttpResponseMessage(found ? HttpStatusCode.OK : HttpStatusCode.NotFound)
        {
            RequestMessage = request,
            Content = new StringContent(json ?? string.Empty)
        };
    }

    public Task<TResponse> PutAsync<TResponse>(Request request, CancellationToken cancellationToken = default) where TResponse : class => throw new NotSupportedException();
    public Task<bool> PutAsync(Request request, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public Task<TResponse> DeleteAsync<TResponse>(Request request, CancellationToken cancellationToken = default) where TResponse : class => throw new NotSupportedException();
    public Task<TResponse> PostAsync<TResponse>(Request request, CancellationToken cancellationToken = default) where TResponse : class => throw new NotSupportedException();
    public Task<string> PostAsync(Request request, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public Task<TResponse> GetAsync<TResponse>(Request request, CancellationToken cancellationToken = default) where TResponse : class => throw new NotSupportedException();
    public Task<Stream> GetAsync(Request request, CancellationToken cancellationToken = default) => throw new NotSupportedException();
}
