/*
 * Runs HTTP calls described by Request objects, with typed PUT, DELETE, POST and GET variants and
 * untyped ones that return a bool, a string or a Stream. PrefersWifi and Timeout are settable
 * properties of the executor, not per-call arguments, so a change to either applies to all later
 * calls on the same instance. SendAsync is the lower-level entry point: it takes a raw
 * HttpRequestMessage together with an optional Polly retry policy and optional pre- and
 * post-execution strategies.
 */
using OneApp.Core.Models.Http;
using Polly.Retry;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Http;

public interface IHttpRequestExecutor
{
    bool PrefersWifi { get; set; }

    System.TimeSpan Timeout { get; set; }

    Task<TResponse> PutAsync<TResponse>(Request request, CancellationToken cancellationToken = default) where TResponse : class;

    Task<bool> PutAsync(Request request, CancellationToken cancellationToken = default);

    Task<TResponse> DeleteAsync<TResponse>(Request request, CancellationToken cancellationToken = default) where TResponse : class;

    Task<TResponse> PostAsync<TResponse>(Request request, CancellationToken cancellationToken = default)
        where TResponse : class;

    Task<string> PostAsync(Request request, CancellationToken cancellationToken = default);

    Task<TResponse> GetAsync<TResponse>(Request request, CancellationToken cancellationToken = default)
        where TResponse : class;

    Task<Stream> GetAsync(Request request, CancellationToken cancellationToken = default);

    /// <summary>
    /// The retry policy and both strategies are optional and default to null; IPreExecutionStrategy
    /// and IPostExecutionStrategy define the hooks they supply.
    /// </summary>
    Task<HttpResponseMessage> SendAsync(
        HttpRequestMessage request,
        AsyncRetryPolicy policy = null,
        CancellationToken cancellationToken = default,
        IPreExecutionStrategy preExecutionStrategy = null,
        IPostExecutionStrategy postExecutionStrategy = null);
}
