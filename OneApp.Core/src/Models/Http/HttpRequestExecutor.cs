/*
 * Sends HTTP requests described by Request models through a retry policy and hands each response
 * back to the model to be turned into a result. In each typed method, the whole attempt runs
 * inside the model's policy. The model builds a fresh HttpRequestMessage, and its optional
 * pre-execution strategy may alter it. A client is then fetched from the factory with the current
 * PrefersWifi, Timeout and ShouldCloseConection values, and the send is timed so the model's
 * handler receives the elapsed time. SendAsync is the lower-level path for a caller-built message:
 * it clones that message for each attempt and returns the raw response.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Polly;
using Polly.Retry;
using OneApp.Core.Interfaces.Http;
using OneApp.Logging;

namespace OneApp.Core.Models.Http;

public class HttpRequestExecutor : IHttpRequestExecutor
{
    /// <summary>
    /// Static, so one logger instance is shared by every executor.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("HttpRequestExecutor");

    private readonly IHttpClientFactory _clientFactory;

    /// <summary>
    /// Read through GetHttp on every attempt, so a change applies from the next attempt onward, not
    /// to one already sent.
    /// </summary>
    public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(30);

    public HttpRequestExecutor(IHttpClientFactory clientFactory)
    {
        _clientFactory = clientFactory;
    }

    /// <summary>
    /// Passed unchanged to the client factory on each attempt, together with Timeout and
    /// ShouldCloseConection.
    /// </summary>
    public bool PrefersWifi { get; set; }

    public bool ShouldCloseConection { get; set; }

    /// <summary>
    /// Send a PUT request to the server
    /// </summary>
    /// <typeparam name="TResponse">The expected type of the response</typeparam>
    /// <param name="request">The Request Model</param>
    /// <param name="cancellationToken">The Cancellation Token</param>
    /// <returns>The Http Response</returns>
    public Task<TResponse> PutAsync<TResponse>(Request request, CancellationToken cancellationToken = default) where TResponse : class
    {
        try
        {
            // The policy repeats this lambda, so creating the message inside it gives every
            // attempt its own HttpRequestMessage; token is the one the policy hands each attempt,
            // taken from cancellationToken.
            return request.Policy.ExecuteAsync(async token =>
                {
                    _logger.Debug(() => "PUT " + request.Url);
                    HttpRequestMessage requestMessage = await request.CreateRequestAsync(HttpMethod.Put);
                    await FirePreExecutionStrategyAsync(request, requestMessage);
                    var client = GetHttp();
                    // Timing starts after message creation and the pre-execution strategy, so
                    // duration covers only SendAsync; with its default completion option, that
                    // includes buffering the response body.
                    DateTime start = DateTime.UtcNow;
                    using (var response = await client.SendAsync(requestMessage, token))
                    {
                        var duration = DateTime.UtcNow.Subtract(start);
                        // The response is disposed when the using block ends, so
                        // HandleResponseAsync must finish reading it before it returns; its return
                        // value becomes the method's result.
                        return await request.HandleResponseAsync<TResponse>(response, duration);
                    }
                },
                cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.Info(ex, "Calling " + request.Url + " failed after retrying.");
            throw;
        }
    }

    /// <summary>
    /// Sends a PUT request to the server and returns a boolean indication the success of the request.
    /// This is different from the GET request in that it doesn't actually attempt to indicate the response.
    /// The PUT request assumes fire and forget success indication.
    /// </summary>
    /// <param name="request">The Request Model</param>
    /// <param name="cancellationToken">The Cancellation Token</param>
    /// <returns>The Http Response</returns>
    public Task<bool> PutAsync(Request request, CancellationToken cancellationToken = default)
    {
        try
        {
            return request.Policy.ExecuteAsync(async token =>
                {
                    _logger.Debug(() => "PUT " + request.Url);
                    HttpRequestMessage requestMessage = await request.CreateRequestAsync(HttpMethod.Put);
                    await FirePreExecutionStrategyAsync(request, requestMessage);
                    var client = GetHttp();
                    DateTime start = DateTime.UtcNow;
                    using (var response = await client.SendAsync(requestMessage, token))
                    {
                        var duration = DateTime.UtcNow.Subtract(start);
                        // The handler runs before the status is checked, so a failure code yields
                        // false only if HandleResponseNoPayloadAsync returns normally for it; a
                        // 204 gives true, a 500 gives false unless the handler throws.
                        await request.HandleResponseNoPayloadAsync(response, duration);
                        return response.IsSuccessStatusCode;
                    }
                },
                cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.Info(ex, "Calling " + request.Url + " failed after retrying.");
            throw;
        }
    }

    /// <summary>
    /// Send a DELETE request to the server
    /// </summary>
    /// <typeparam name="TResponse">The Expected Response Type</typeparam>
    /// <param name="request">The Request Model</param>
    /// <param name="cancellationToken">The Cancellation Token</param>
    /// <returns>The Http Response</returns>
    public Task<TResponse> DeleteAsync<TResponse>(Request request, CancellationToken cancellationToken = default) where TResponse : class
    {
        try
        {
            // Same attempt sequence as the typed PUT; only the HTTP method and the log text
            // differ.
            return request.Policy.ExecuteAsync(async token =>
                {
                    _logger.Debug(() => "DELETE " + request.Url);
                    HttpRequestMessage requestMessage = await request.CreateRequestAsync(HttpMethod.Delete);
                    await FirePreExecutionStrategyAsync(request, requestMessage);
                    var client = GetHttp();
                    DateTime start = DateTime.UtcNow;
                    using (var response = await client.SendAsync(requestMessage, token))
                    {
                        var duration = DateTime.UtcNow.Subtract(start);
                        return await request.HandleResponseAsync<TResponse>(response, duration);
                    }
                },
                cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.Info(ex, "Calling " + request.Url + " failed after retrying.");
            throw;
        }
    }

    /// <summary>
    /// Send a POST request to the server
    /// </summary>
    /// <typeparam name="TResponse">The Expected Response Type</typeparam>
    /// <param name="request">The Request Model</param>
    /// <param name="cancellationToken">The Cancellation Token</param>
    /// <returns>The Http Response</returns>
    public Task<TResponse> PostAsync<TResponse>(Request request, CancellationToken cancellationToken = default) where TResponse : class
    {
        try
        {
            // Same attempt sequence as the typed PUT, using POST.
            return request.Policy.ExecuteAsync(async token =>
                {
                    _logger.Debug(() => "POST " + request.Url);
                    HttpRequestMessage requestMessage = await request.CreateRequestAsync(HttpMethod.Post);
                    await FirePreExecutionStrategyAsync(request, requestMessage);
                    var client = GetHttp();
                    DateTime start = DateTime.UtcNow;
                    using (var response = await client.SendAsync(requestMessage, token))
                    {
                        var duration = DateTime.UtcNow.Subtract(start);
                        return await request.HandleResponseAsync<TResponse>(response, duration);
                    }
                },
                cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.Info(ex, "Calling " + request.Url + " failed after retrying.");
            throw;
        }
    }

    /// <summary>
    /// Delegates to the generic POST with string as TResponse, so HandleResponseAsync&lt;string&gt;
    /// decides what the string holds.
    /// </summary>
    public Task<string> PostAsync(Request request, CancellationToken cancellationToken = default) => PostAsync<string>(request, cancellationToken);

    /// <summary>
    /// Send a GET request to the server
    /// </summary>
    /// <typeparam name="TResponse">The Expected Response Type</typeparam>
    /// <param name="request">The Request Model</param>
    /// <param name="cancellationToken">The Cancellation Token</param>
    /// <returns>The Http Response</returns>
    public Task<TResponse> GetAsync<TResponse>(Request request, CancellationToken cancellationToken = default) where TResponse : class
    {
        try
        {
            return request.Policy.ExecuteAsync(async token =>
                {
                    _logger.Debug(() => "GET " + request.Url);
                    HttpRequestMessage requestMessage = await request.CreateRequestAsync(HttpMethod.Get);
                    await FirePreExecutionStrategyAsync(request, requestMessage);
                    var client = GetHttp();
                    DateTime start = DateTime.UtcNow;
                    // Declared outside the using so the debug message's closure can read them; the
                    // null-conditional accesses keep that log line from throwing when the response
                    // or its request URI is null.
                    HttpResponseMessage response;
                    TimeSpan duration;
                    using (response = await client.SendAsync(requestMessage, token))
                    {
                        duration = DateTime.UtcNow.Subtract(start);
                        _logger.Debug(() => $"Got {response?.StatusCode} response from {response?.RequestMessage?.RequestUri?.AbsoluteUri} in {duration.TotalMilliseconds.ToString("0.#")}ms");
                        return await request.HandleResponseAsync<TResponse>(response, duration);
                    }
                },
                cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.Info(ex, "Calling " + request.Url + " failed after retrying.");
            throw;
        }
    }


    public Task<Stream> GetAsync(Request request, CancellationToken cancellationToken = default)
    {
        try
        {
            return request.Policy.ExecuteAsync(async token =>
                {
                    _logger.Debug(() => "GET " + request.Url);
                    HttpRequestMessage requestMessage = await request.CreateRequestAsync(HttpMethod.Get);
                    await FirePreExecutionStrategyAsync(request, requestMessage);
                    var client = GetHttp();
                    DateTime start = DateTime.UtcNow;
                    // Pairs the response with its duration, captured right after the send; it is
                    // not in a using, so disposing the response is left to
                    // HandleResponseAsync<Stream> and whatever the caller does with the returned
                    // Stream.
                    var callback = new
                    {
                        response = await client.SendAsync(requestMessage, token),
                        duration = DateTime.UtcNow.Subtract(start)
                    };
                    _logger.Debug(() => $"Got {callback.response?.StatusCode} response from {callback.response?.RequestMessage?.RequestUri.AbsoluteUri} in {callback.duration.TotalMilliseconds.ToString("0.#")}ms");
                    return await request.HandleResponseAsync<Stream>(callback.response, callback.duration);
                },
                cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.Info(ex, "Calling " + request.Url + " failed after retrying.");
            throw;
        }
    }

    /// <summary>
    /// Sends a caller-built message under an optional policy and returns the raw response, which
    /// the caller then owns; there is no Request model here, so no handler runs and no duration is
    /// measured.
    /// </summary>
    public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, AsyncRetryPolicy policy = null,
        CancellationToken cancellationToken = default, IPreExecutionStrategy preExecutionStrategy = default,
        IPostExecutionStrategy postExecutionStrategy = default)
    {
        // Falls back to Policies.NoRetryPolicy, so callers that pass no policy still go through
        // the same ExecuteAsync path.
        policy ??= Policies.NoRetryPolicy;
        try
        {
            return policy.ExecuteAsync(async token =>
                {
                    // HttpClient will not send the same message instance twice, so each attempt
                    // sends its own copy of the caller's message.
                    HttpRequestMessage attemptMessage = await CloneRequestAsync(request);
                    // The strategy sees only the clone, so whatever it adds is applied afresh on
                    // each attempt and never accumulates on the caller's message.
                    if (preExecutionStrategy != null)
                        await preExecutionStrategy.FirePreExecutionAsync(attemptMessage);

                    HttpResponseMessage response = await GetHttp().SendAsync(attemptMessage, token);

                    // Runs only for non-success codes and before the response is returned, so it
                    // fires on every failed attempt, including any the policy goes on to retry.
                    if (!response.IsSuccessStatusCode && postExecutionStrategy != null)
                        await postExecutionStrategy.HandleNonSuccessStatusCodeRetrievedAsync(response);

                    LogResponse(response);
                    // Non-success responses are returned rather than thrown, so whether a 500
                    // leads to another attempt depends on what the policy handles.
                    return response;
                },
                cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.Info(ex, $"Calling {request.RequestUri} failed after retry policy.");
            throw;
        }
    }


    /// <summary>
    /// Returns a completed task when the model has no strategy, so every caller can await it
    /// unconditionally.
    /// </summary>
    private static Task FirePreExecutionStrategyAsync(Request request, HttpRequestMessage requestMessage)
    {
        if (request.PreRequestExecutionStrategy != null)
            return request.PreRequestExecutionStrategy?.FirePreExecutionAsync(requestMessage);
        return Task.FromResult(0);
    }

    private void LogResponse(HttpResponseMessage response)
    {
        _logger.Debug(() => $"{response.RequestMessage?.Method} {response.RequestMessage?.RequestUri} returned {(int)response.StatusCode}");
    }

    /// <summary>
    /// Copies only the method, URI, version, request headers and content with its headers;
    /// TryAddWithoutValidation adds each header without re-validating its values.
    /// </summary>
    private static async Task<HttpRequestMessage> CloneRequestAsync(HttpRequestMessage request)
    {
        var clone = new HttpRequestMessage(request.Method, request.RequestUri) { Version = request.Version };
        foreach (var header in request.Headers)
            clone.Headers.TryAddWithoutValidation(header.Key, header.Value);
        if (request.Content != null)
        {
            // The original content is read into memory on every attempt and wrapped in new
            // ByteArrayContent, so each clone owns a separate body rather than sharing the
            // caller's content object.
            clone.Content = new ByteArrayContent(await request.Content.ReadAsByteArrayAsync());
            // The new ByteArrayContent does not carry the original's content headers, so
            // Content-Type and similar headers are copied over to keep the body described the same
            // way.
            foreach (var header in request.Content.Headers)
                clone.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
        }
        return clone;
    }

    private HttpClient GetHttp()
    {
        // Called once per attempt, so each attempt gets whatever client the factory returns for
        // the property values current at that moment.
        return _clientFactory.GetHttpClient(PrefersWifi, Timeout, ShouldCloseConection);
    }
}
