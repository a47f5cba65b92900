/*
 * Shared base for the Tidal API clients. Each request URL comes from a route passed through
 * TidalUrlProvider.GetUrl, and each Request gets a pre-execution strategy carrying the identity's
 * current access token and an optional etag before it goes to the injected executor. Failures are
 * absorbed rather than thrown: DELETE and POST return false on HttpRequestException, single GETs
 * return null, and paging GETs return an AppPagingResult with FailedGettingContent set. The
 * recursive variant walks offset/limit pages until it reaches the server's total, an empty page,
 * or 500 items.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Models.Http;
using OneApp.Logging;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Utilities;

namespace OneApp.Sources.Tidal.Api.Clients;

public abstract class TidalApiClientBase(IHttpRequestExecutor httpRequestExecutor, ITidalIdentity identity)
{
    private readonly ITidalIdentity _tidalIdentity = identity;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TidalApiClientBase));

    protected IHttpRequestExecutor HttpRequestExecutor { get; } = httpRequestExecutor;
    
    /// <summary>
    /// Upper-cases the identity's country code, and a null code becomes an empty string rather than
    /// null.
    /// </summary>
    protected string CountryCode => _tidalIdentity.CountryCode?.ToUpper() ?? string.Empty;

    protected string UserId => _tidalIdentity.UserId;
    
    /// <summary>
    /// Returns true once the executor finishes without throwing. Only HttpRequestException is
    /// caught and logged. Request building sits outside the try, so a failure while loading the
    /// token still propagates.
    /// </summary>
    protected async Task<bool> PerformDeleteRequestAsync(string url, string etag = "")
    {
        var request = await CreateRequestAsync(url, etag);

        try
        {
            await HttpRequestExecutor
                .DeleteAsync<object?>(request, CancellationToken.None);

            return true;
        }
        catch (HttpRequestException ex)
        {
            _logger.Error($"DELETE request to {url} failed {ex}");

            return false;
        }
    }

    /// <summary>
    /// The data is sent form-URL-encoded. The result follows the same rules as
    /// PerformDeleteRequestAsync.
    /// </summary>
    protected async Task<bool> PerformPostRequestAsync(string url, List<KeyValuePair<string, string>> data, string etag = "")
    {
        var request = await CreatePostRequestAsync(url, data, etag);

        try
        {
            await HttpRequestExecutor
                .PostAsync<object?>(request, CancellationToken.None);

            return true;
        }
        catch (HttpRequestException ex)
        {
            _logger.Error($"POST request to {url} failed {ex}");

            return false;
        }
    }

    protected Task<Request> CreateRequestAsync(string route, string etag = "")
    {
        string callingUrl = TidalUrlProvider.GetUrl(route);

        return CreateRequestFromUrlAsync(callingUrl, etag);
    }

    /// <summary>
    /// Unlike CreateRequestAsync, this sends the parameters as a FormUrlEncodedContent body. The
    /// token and etag are attached the same way.
    /// </summary>
    protected async Task<Request> CreatePostRequestAsync(string route, List<KeyValuePair<string, string>> parameters, string etag = "")
    {
        string callingUrl = TidalUrlProvider.GetUrl(route);

        var requestContent = new FormUrlEncodedContent(parameters);

        var request = new RequestWithContent<HttpContent>(callingUrl, requestContent);

        await AddPreExecutionStrategyAsync(request, etag);

        return request;
    }

    /// <summary>
    /// Catches every exception, logs it at debug level and returns default. Because TRequestReturn
    /// is a class, that default is null, so callers must null-check.
    /// </summary>
    protected async Task<TRequestReturn> PerformRequestAsync<TRequestReturn>(string url) where TRequestReturn : class
    {
        try
        {
            var request = await CreateRequestAsync(url);

            return await HttpRequestExecutor.GetAsync<TRequestReturn>(request, CancellationToken.None);
        }
        catch (Exception ex)
        {
            _logger.Debug(() => "Failed performing request for url: " + url + ", ex=" + ex.Message);
        }

        return default;
    }

    /// <summary>
    /// Fetches exactly one page and adds no offset or limit. Any exception yields an empty result
    /// with FailedGettingContent true.
    /// </summary>
    protected async Task<AppPagingResult<TRequestReturn>> PerformRequestWithPagingAsync<TRequestReturn>(string url, string etag = "") where TRequestReturn : class
    {
        try
        {
            var request = await CreateRequestAsync(url, etag);

            var pagedResult = await HttpRequestExecutor.GetAsync<TidalPagedResult<TRequestReturn>>(request, CancellationToken.None);

            // PagedResults has no setter, so this collection initializer calls Add on the list the
            // property already holds.
            return new AppPagingResult<TRequestReturn>()
            {
                PagedResults = { pagedResult }
            };
        }
        catch (Exception ex)
        {
            _logger.Debug(() => "Failed performing paging request for url: " + url + ", ex=" + ex.Message);
        }

        return new AppPagingResult<TRequestReturn>()
        {
            FailedGettingContent = true
        };
    }

    /// <summary>
    /// Gathers pages into one result, and pages already collected survive every kind of stop or
    /// failure.
    /// </summary>
    protected async Task<AppPagingResult<TItem>> PerformRequestWithRecursivePagingAsync<TItem>(string route, int pageSize, string etag = "") where TItem : class
    {
        AppPagingResult<TItem> recursiveResult = new();

        try
        {
            bool shouldStop;
            do
            {
                // The URL is rebuilt from the route on each pass. The route's own query is kept,
                // and offset and limit are overwritten.
                var urlWithPagingParameters = new UriBuilder(TidalUrlProvider.GetUrl(route));
                var query = HttpUtility.ParseQueryString(urlWithPagingParameters.Query);

                // Offset is the number of items actually gathered, not pages times pageSize, so a
                // short page moves the next offset only by what arrived. Items builds a new
                // flattened list on every read.
                query["offset"] = recursiveResult.Items.Count.ToString();
                query["limit"] = pageSize.ToString();

                urlWithPagingParameters.Query = query.ToString();

                var callingUrl = urlWithPagingParameters.Uri.AbsoluteUri;
                var request = await CreateRequestFromUrlAsync(callingUrl, etag);

                var pagedResult =
                    await HttpRequestExecutor.GetAsync<TidalPagedResult<TItem>>(request, CancellationToken.None);

                if (pagedResult != null)
                {
                    recursiveResult.PagedResults.Add(pagedResult);

                    // Example: pageSize 100 and TotalNumberOfItems 250 give offsets 0, 100 and
                    // 200. The counts go 100, 200, 250, and the third check stops the loop.
                    shouldStop = recursiveResult.Items.Count >= pagedResult.TotalNumberOfItems;

                    // Stops the loop when the server reports outstanding items but sends none,
                    // which would otherwise repeat forever. A null Items list does not match this
                    // test.
                    if (pagedResult.Items?.Count == 0 && pagedResult.TotalNumberOfItems > 0)
                    {
                        _logger.Warn("No items returned, but we are still expecting");

                        shouldStop = true;
                    }

                    // Hard cap. The loop ends at 500 or more items even if the total is larger,
                    // and FailedGettingContent stays false. The result can exceed 500 when the
                    // last page crosses the cap.
                    if (recursiveResult.Items.Count >= 500)
                    {
                        shouldStop = true;
                    }
                }
                else
                {
                    // A null page ends the loop at once, and the pages added so far are returned
                    // with the failure flag.
                    recursiveResult.FailedGettingContent = true;

                    _logger.Warn("Failed getting content");

                    break;
                }
            } while (!shouldStop);
        }
        catch (Exception ex)
        {
            // Any exception also returns the pages gathered so far, flagged as failed.
            _logger.Error(ex, "Failed getting recursive paging result");

            recursiveResult.FailedGettingContent = true;
        }

        return recursiveResult;
    }

    /// <summary>
    /// The token is loaded for every request, so a token refreshed between calls is picked up. The
    /// strategy is handed the token and etag to apply before the request runs.
    /// </summary>
    private async Task AddPreExecutionStrategyAsync(Request request, string etag)
    {
        var accessToken = await _tidalIdentity.TryLoadAccessTokenAsync();

        request.PreRequestExecutionStrategy = new AddAccessTokenAndEtagPreExecutionStrategy(accessToken, etag);
    }

    private async Task<Request> CreateRequestFromUrlAsync(string callingUrl, string etag)
    {
        var request = new Request(callingUrl);

        await AddPreExecutionStrategyAsync(request, etag);

        return request;
    }
}
