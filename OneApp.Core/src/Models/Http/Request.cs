using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Polly.Retry;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Models.Http.ExecutionStrategies;

namespace OneApp.Core.Models.Http;

/// <summary>
/// A call to one URL without a body: the retry policy, the strategies run around the send and the
/// converter that turns the response into the caller's type.
/// </summary>
public class Request
{
    public Request(string url)
    {
        Url = url;
    }

    public string Url { get; }

    /// <summary>
    /// Name under which the call is reported to analytics.
    /// </summary>
    public string AnalyticsName { get; set; }

    public AsyncRetryPolicy Policy { get; set; } = Policies.NoRetryPolicy;

    public IHttpConverter Converter { get; set; } = new JsonHttpConverter();

    public ICachingStrategy CachingStrategy { get; set; }

    public IPreExecutionStrategy PreRequestExecutionStrategy { get; set; }

    public IPostExecutionStrategy PostRequestExecutionStrategy { get; set; } = new DefaultPostExecutionStrategy();

    public async Task<HttpRequestMessage> CreateRequestAsync(HttpMethod method)
    {
        var requestMessage = new HttpRequestMessage(method, Url)
        {
            Content = await CreateContentAsync()
        };

        return CachingStrategy?.DecorateRequestMessage(requestMessage) ?? requestMessage;
    }

    /// <summary>
    /// A request without a body sends no content.
    /// </summary>
    protected virtual Task<HttpContent> CreateContentAsync() => Task.FromResult<HttpContent>(null);

    public async Task<TResponse> HandleResponseAsync<TResponse>(HttpResponseMessage response, TimeSpan duration) where TResponse : class
    {
        IPostExecutionStrategy postExecutionStrategy = PostRequestExecutionStrategy ?? new DefaultPostExecutionStrategy();
        postExecutionStrategy.LogResponse(this, response, duration);

        try
        {
            await postExecutionStrategy.ValidateResponseAsync(response);

            // A not-modified answer is left to the caching strategy, which holds the copy.
            if (!response.IsSuccessStatusCode && (CachingStrategy == null || response.StatusCode != HttpStatusCode.NotModified))
            {
                await postExecutionStrategy.HandleNonSuccessStatusCodeRetrievedAsync(response);
                return null;
            }

            if (CachingStrategy != null)
            {
                return await CachingStrategy.HandleReponseContentAsync<TResponse>(response, Converter);
            }

            if (typeof(TResponse) == typeof(Stream))
            {
                // Copied so the body outlives the response it came with.
                var stream = new MemoryStream();
                await response.Content.CopyToAsync(stream);
                stream.Position = 0;
                return stream as TResponse;
            }

            if (typeof(TResponse) == typeof(string))
            {
                return await response.Content.ReadAsStringAsync() as TResponse;
            }

            return await Converter.DeserializeResponseAsync<TResponse>(response.Content);
        }
        catch (Exception ex)
        {
            await postExecutionStrategy.HandleDeserializationExceptionAsync(ex, response);
            if (postExecutionStrategy.ShouldRethrowHandleResponseExceptions)
            {
                throw;
            }

            return null;
        }
    }

    public async Task HandleResponseNoPayloadAsync(HttpResponseMessage response, TimeSpan duration)
    {
        IPostExecutionStrategy postExecutionStrategy = PostRequestExecutionStrategy ?? new DefaultPostExecutionStrategy();
        postExecutionStrategy.LogResponse(this, response, duration);

        try
        {
            await postExecutionStrategy.ValidateResponseAsync(response);
            if (!response.IsSuccessStatusCode)
            {
                await postExecutionStrategy.HandleNonSuccessStatusCodeRetrievedAsync(response);
            }
        }
        catch (Exception ex)
        {
            await postExecutionStrategy.HandleDeserializationExceptionAsync(ex, response);
            if (postExecutionStrategy.ShouldRethrowHandleResponseExceptions)
            {
                throw;
            }
        }
    }
}
