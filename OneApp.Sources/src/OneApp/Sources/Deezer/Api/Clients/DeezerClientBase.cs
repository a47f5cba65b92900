/*
 * Base for the Deezer API clients. It turns a relative path or an absolute URL into a Request that
 * carries the token, runs that request through a fetch delegate supplied by the derived client,
 * and turns failures into a callback, a log entry or a null result. Derived clients pick a fetch
 * helper (a plain collection, a collection with retries, or a collection plus its next link) and
 * pass it with a path to PerformDeezerCallAsync or PerformDeezerCallWithPagingAsync. Single calls,
 * paged calls and batch calls all build their request in CreateRequestAsync.
 */
using System;
using System.Text.Json;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Http;
using OneApp.Logging;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models.Exceptions;
using OneApp.Sources.Deezer.Utilities;
using OneApp.Utilities.Extensions;
using Polly;
using Polly.Retry;

namespace OneApp.Sources.Deezer.Api.Clients;

public abstract class DeezerClientBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeezerClientBase));
    // Set from outside through the environment variable ONEAPP_DEEZER_API_URL.
    private static readonly string ApiUrl = OneApp.Configuration.CloudConfigurationBase.Setting("ONEAPP_DEEZER_API_URL", "https://api.deezer.com").TrimEnd('/');
    private readonly Action<HttpDeezerErrorException> _onDeezerException;
    private readonly ITinyMessengerHub _messenger;
    
    protected DeezerClientBase(IHttpRequestExecutor httpRequestExecutor, IDeezerIdentity accessToken,
        Action<HttpDeezerErrorException> onDeezerException, ITinyMessengerHub messenger)
    {
        _messenger = messenger.ThrowIfParameterIsNull(nameof(messenger));
        HttpRequestExecutor = httpRequestExecutor.ThrowIfParameterIsNull(nameof(httpRequestExecutor));
        AccessToken = accessToken.ThrowIfParameterIsNull(nameof(accessToken));
        _onDeezerException = onDeezerException;
    }

    /// <summary>
    /// Active User whose authoried request is being proxied
    /// </summary>
    public IDeezerIdentity AccessToken { get; }

    protected IHttpRequestExecutor HttpRequestExecutor { get; }

    /// <summary>
    /// Do the actual API request with the endpoint wrapped in the batch command to which requests are added
    /// </summary>
    protected async Task<TBatchResult?> RunBatchAsync<TBatchResult>(
        DeezerBatchRequest<TBatchResult> batch,
        AsyncRetryPolicy? policy,
        CancellationToken cancellationToken = default,
        bool rethrow = false,
        bool useCache = false)
        where TBatchResult : class
    {
        var request = await CreateRequestAsync(batch.GetBatchUrl(), policy);
        var response = await HttpRequestExecutor.PostAsync(request, cancellationToken);
        // A null response yields null. Exceptions, including a batch count mismatch, reach the
        // caller because this method has no catch.
        return response != null ? batch.ProcessBatchResponse(response.ToJsonNode()) : null;
    }

    /// <summary>
    /// Returns an empty collection rather than null when the executor returns null or the body has
    /// no data.
    /// </summary>
    protected async Task<ICollection<T>?> GetCollectionAsync<T>(Request request, CancellationToken cancellationToken = default) =>
        (await HttpRequestExecutor.GetAsync<DeezerApiResponse<T>>(request, cancellationToken))?.Data ?? [];

    protected async Task<ICollection<T>?> GetCollectionWithRetriesAsync<T>(Request request, CancellationToken cancellationToken = default)
    {
        // This overwrites whatever policy CreateRequestAsync set, so this helper always runs with
        // the retry policy.
        request.Policy = DeezerPolicies.DeezerRetryHttpExceptionPolicy;

        return (await HttpRequestExecutor.GetAsync<DeezerApiResponse<T>>(request, cancellationToken))?.Data ?? [];
    }

    /// <summary>
    /// Never returns null: a null response becomes an empty page with no next link.
    /// PerformDeezerCallWithPagingAsync relies on this when it dereferences the result with '!',
    /// and the empty page ends its loop.
    /// </summary>
    protected async Task<PagedResult<T>?> GetCollectionAndPagingWithRetriesAsync<T>(Request request, CancellationToken cancellationToken = default)
    {
        request.Policy = DeezerPolicies.DeezerRetryHttpExceptionPolicy;

        var result = await HttpRequestExecutor.GetAsync<DeezerApiResponse<T>>(request, cancellationToken);

        return new PagedResult<T>
        {
            Data = result?.Data ?? [],
            NextPage = result?.Next
        };
    }

    /// <summary>
    /// Wraps all the boiler plate of gaining an access token (if needed), calling an API, transforming it to a dto,
    /// and parsing the response following paged results until there are no more pages.
    /// </summary>
    protected async Task<ICollection<T>?> PerformDeezerCallWithPagingAsync<T>(
        Func<Request, CancellationToken, Task<PagedResult<T>?>> call,
        string path,
        int limit,
        AsyncRetryPolicy? policy = null,
        bool rethrow = false,
        bool useCache = false)
    {
        try
        {
            string? url = $"{path}?limit={limit}";

            // First call the API to recover 1 or more pages of results
            List<T>? results = null;
            while (url != null)
            {
                var request = await CreateRequestAsync(url, policy);
                // Pages use CancellationToken.None, so the loop can't be cancelled from outside.
                var pagedResults = await call(request, CancellationToken.None);

                if (results == null)
                {
                    results = pagedResults!.Data.ToList();
                }
                else
                {
                    results.AddRange(pagedResults!.Data);
                }

                // The loop ends only when a page has no next link; no page count limit exists.
                url = GetNextPage(pagedResults!);
            }

            return results;
        }
        catch (HttpDeezerErrorException refreshException)
        {
            // A Deezer error on any page, even a late one, goes to the callback, and the pages
            // gathered so far are discarded. The method then returns null.
            _onDeezerException.Invoke(refreshException);
        }
        catch (Exception exception)
        {
            // Other exceptions are logged, and they escape only when rethrow is set and the
            // failure isn't a no-network one.
            HandleException(exception, rethrow);
        }

        return null;
    }
    
    /// <summary>
    /// Wraps all the boiler plate of gaining an access token (if needed), calling an API, and transforming it to a dto
    /// </summary>
    protected async Task<T?> PerformDeezerCallAsync<T>(
        Func<Request, CancellationToken, Task<T?>> call,
        string url,
        AsyncRetryPolicy? policy = null,
        CancellationToken cancellationToken = default,
        bool rethrow = false,
        bool useCache = false)
    {
        try
        {
            var request = await CreateRequestAsync(url, policy);
            return await call(request, cancellationToken);
        }
        catch (HttpDeezerErrorException refreshException)
        {
            _onDeezerException.Invoke(refreshException);
        }
        catch (Exception exception)
        {
            HandleException(exception, rethrow);
        }

        return default;
    }

    protected async Task<Request> CreateRequestAsync(string url, AsyncRetryPolicy? policy)
    {
        // The order matters: the path is resolved and its brackets encoded first, then the token
        // is put in front of the existing query.
        var uriBuilder = GetAbsoluteUri(url);
        var urlWithToken = await AddAccessTokenToUrlAsync(uriBuilder);
        // Each request gets a new post-execution strategy over the shared messenger. When no
        // policy is given, the default policy applies.
        return new Request(urlWithToken.Uri.AbsoluteUri)
        {
            PostRequestExecutionStrategy = new DeezerPostExecutionStrategy(_messenger),
            Policy = policy ?? DeezerPolicies.DeezerDefaultHttpExceptionPolicy
        };
    }
    
    private static string? GetNextPage<T>(PagedResult<T> callResults)
    {
        if (callResults.NextPage == null)
            return null;

        // Strip away the full url that includes queries
        var uri = new Uri(callResults.NextPage);
        return uri.PathAndQuery.TrimStart('/');
    }

    private UriBuilder GetAbsoluteUri(string path)
    {
        UriBuilder uriBuilder;
        // Absolute URLs keep their own host. Anything else becomes a path on ApiUrl.
        var isAbsolute = Uri.TryCreate(path, UriKind.Absolute, out var uri);
        if (isAbsolute)
        {
            uriBuilder = new UriBuilder(uri!);
        }
        else
        {
            var url = ApiUrl;
            uriBuilder = new UriBuilder(url);
            
            // Split always yields at least one part, so the path is always set. Extra '?' parts
            // are joined back into the query, for example 'a?b=1?c=2' gives path 'a' and query
            // 'b=1?c=2'.
            var split = path.Split('?');
            
            if(split.Length >= 1)
                uriBuilder.Path = split[0];
            
            if(split.Length >= 2)
                uriBuilder.Query = string.Join('?', split.Skip(1));
        }

        // Brackets are percent-encoded on both branches. Batch URLs carry a JSON list, which
        // contains brackets.
        uriBuilder.Query = uriBuilder.Query
            .Replace("[", "%5B").Replace("]", "%5D");
        
        return uriBuilder;
    }

    private async Task<UriBuilder> AddAccessTokenToUrlAsync(UriBuilder url)
    {
        // With a null or empty token the URL is left as it is, and no access_token is sent.
        if (AccessToken != null)
        {
            var accessToken = await AccessToken.GetAccessTokenAsync();
            
            if (!string.IsNullOrEmpty(accessToken))
            {
                // Every '?' in the query becomes '&'. For example, query '?limit=100' with token T
                // gives 'access_token=T&limit=100', and an empty query gives 'access_token=T'.
                url.Query = $"access_token={accessToken}{url.Query.Replace('?', '&')}";
            }
        }

        return url;
    }

    private void HandleException(Exception ex, bool rethrow)
    {
        // No-network failures are logged at debug level and never rethrown, whatever the rethrow
        // flag says.
        if (ex.IsNoNetworkException())
        {
            _logger.Debug(() => $"No network on Deezer call. {ex.GetType()} {ex.Message}");
        }
        else
        {
            _logger.Error(ex, "Failed to make Deezer call");
            if (rethrow)
                throw ex;
        }
    }
    
    /// <summary>
    /// One page of results: its items and the server's absolute next link, which is null on the
    /// last page.
    /// </summary>
    protected class PagedResult<T>
    {
        public ICollection<T> Data { get; set; }
        public string? NextPage { get; set; }
    }
}
