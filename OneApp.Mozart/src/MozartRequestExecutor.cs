/*
 * Runs every request of the Mozart feature APIs against one MozartRestApi and converts the outcome
 * into a response object instead of letting exceptions escape. Callers pass a lambda that issues a
 * call on the REST client. Execute<T> wraps the result in MozartResponse<T>, the non-generic
 * Execute returns MozartEmptyResponse, and each caught exception becomes a MozartResponseError.
 * Only Execute<T> goes through the retry policy for HTTP 429. Cancellations and
 * HttpRequestException also raise TimeoutHappened.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using Polly;
using Polly.Retry;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace OneApp.Mozart;

internal class MozartRequestExecutor : IHaveTimeoutHappened
{
    public event EventHandler TimeoutHappened;

    private readonly MozartRestApi _mozartRestApi;

    /// <summary>
    /// Retries only an ApiException with status 429, up to six times, waiting 300 ms times the
    /// attempt number: 300, 600, 900, 1200, 1500 and 1800 ms, 6.3 s in all across seven calls. Any
    /// other exception, or a seventh 429, passes straight to the catch blocks.
    /// </summary>
    private readonly AsyncRetryPolicy _retryPolicy = Policy
        .Handle<ApiException>(apiException => apiException.StatusCode == (int)HttpStatusCode.TooManyRequests)
        .WaitAndRetryAsync(6, i => TimeSpan.FromMilliseconds(300 * i));

    /// <summary>
    /// Fixes the base URL once from the discovered IP address; with no ProductInfo set, Execute
    /// never changes it.
    /// </summary>
    internal MozartRequestExecutor(DiscoveredProduct product, HttpClient client)
    {
        _mozartRestApi = new MozartRestApi($"http://{product.IpAddress}", client);
    }

    internal MozartRequestExecutor(ProductInfo productInfo, HttpClient client)
    {
        // ProductInfo is stored on the REST client so Execute can rebuild the base URL from it
        // before each call.
        _mozartRestApi = new MozartRestApi($"http://{productInfo?.IpAddress}", client)
        {
            ProductInfo = productInfo
        };
    }

    private static readonly ILogger _log = LoggerFactory.CreateLogger(nameof(MozartRequestExecutor));

    internal async Task<MozartResponse<T>> Execute<T>(Func<MozartRestApi, Task<T>> executeFunc)
    {
        var api = _mozartRestApi;
        try
        {
            // The base URL follows ProductInfo.IpAddress as read at the time of each call.
            if (api.ProductInfo != null)
            {
                api.BaseUrl = $"http://{api.ProductInfo.IpAddress}";
            }
            return new MozartResponse<T>(await _retryPolicy.ExecuteAsync(() => executeFunc(api)));
        }
        catch (WebException webEx)
        {
            _log.Warn($"Received WebException in Http call to '{api.ProductInfo?.FriendlyName}'. Status: {webEx.Status} Message: {webEx.Message}");
            // A WebException counts as reaching the product unless its status is ConnectFailure,
            // per the MozartResponseError constructor.
            return new MozartResponse<T>(new MozartResponseError(webEx));
        }
        catch (ApiException swgEx)
        {
            _log.Warn($"Received SwaggerException in Http call to '{api.ProductInfo?.FriendlyName}'. Status: {swgEx.StatusCode} Response: {swgEx.Response} Message: {swgEx.Message}");
            // A 429 that outlasts all retries lands here. The ApiException constructor of
            // MozartResponseError sets DidReachProduct because 429 is above 199, while a status of
            // 0 would mark the product as not reached.
            return new MozartResponse<T>(new MozartResponseError(swgEx));
        }
        catch (Exception cancelExc) when (IsTimeoutException(cancelExc))
        {
            //A cancelled task has happend, this could be OperationCancelledException or HttpRequestException occurs when you define a timeout for HTTPClient
            _log.Warn($"Task cancelled in http call to '{api.ProductInfo?.FriendlyName}'. Message: {cancelExc.Message}");
            // Reached for OperationCanceledException, its subclass TaskCanceledException, and any
            // HttpRequestException, per IsTimeoutException. Subscribers learn of each such failure
            // before the error response is returned.
            TimeoutHappened?.Invoke(this, EventArgs.Empty);
            return new MozartResponse<T>(new MozartResponseError(cancelExc));
        }
        catch (TaskCanceledException exc)
        {
            _log.Warn($"Received TaskCanceledException in Http call to '{_mozartRestApi.BaseUrl} for {api.ProductInfo?.FriendlyName}'. ExceptionType: {exc.GetType().Name} Message: {exc.Message}");
            return new MozartResponse<T>(new MozartResponseError(exc));
        }
        catch (OperationCanceledException exc)
        {
            _log.Warn($"Received OperationCanceledException in Http call to '{api.ProductInfo?.FriendlyName}'. ExceptionType: {exc.GetType().Name} Message: {exc.Message}");
            return new MozartResponse<T>(new MozartResponseError(exc));
        }
        catch (Exception exc)
        {
            _log.Warn($"Received Exception in Http call to '{api.ProductInfo?.FriendlyName}'. ExceptionType: {exc.GetType().Name} Message: {exc.Message}");
            return new MozartResponse<T>(new MozartResponseError(exc));
        }
    }

    /// <summary>
    /// Same conversion for calls without a result, but the call runs once with no retry, so a 429
    /// comes back at once as an unsuccessful MozartEmptyResponse.
    /// </summary>
    internal async Task<MozartEmptyResponse> Execute(Func<MozartRestApi, Task> executeFunc)
    {
        var api = _mozartRestApi;
        try
        {
            if (api.ProductInfo != null)
            {
                api.BaseUrl = $"http://{api.ProductInfo.IpAddress}";
            }
            // ConfigureAwait(false) lets the code after the request resume without the captured
            // synchronization context.
            var awaiter = executeFunc(api).ConfigureAwait(false);
            await awaiter;
            return new MozartEmptyResponse();
        }
        catch (WebException webEx)
        {
            _log.Warn($"Received WebException in Http call to '{api.ProductInfo?.FriendlyName}'. Status: {webEx.Status} Message: {webEx.Message}");
            return new MozartEmptyResponse(new MozartResponseError(webEx));
        }
        catch (ApiException swgEx)
        {
            _log.Warn($"Received SwaggerException in Http call to '{api.ProductInfo?.FriendlyName}'. Status: {swgEx.StatusCode} Response: {swgEx.Response} Message: {swgEx.Message}");
            return new MozartEmptyResponse(new MozartResponseError(swgEx));
        }
        catch (Exception cancelExc) when (IsTimeoutException(cancelExc))
        {
            //A cancelled task has happend, this could be OperationCancelledException or HttpRequestException occurs when you define a timeout for HTTPClient
            _log.Warn($"Task cancelled in http call to '{api.ProductInfo?.FriendlyName}'. Message: {cancelExc.Message}");
            TimeoutHappened?.Invoke(this, EventArgs.Empty);
            return new MozartEmptyResponse(new MozartResponseError(cancelExc));
        }
        catch (TaskCanceledException exc)
        {
            _log.Warn($"Received TaskCanceledException2 in Http call to '{_mozartRestApi.BaseUrl} for {api.ProductInfo?.FriendlyName}'. ExceptionType: {exc.GetType().Name} Message: {exc.Message}");
            return new MozartEmptyResponse(new MozartResponseError(exc));
        }
        catch (OperationCanceledException exc)
        {
            _log.Warn($"Received OperationCanceledException in Http call to '{api.ProductInfo?.FriendlyName}'. ExceptionType: {exc.GetType().Name} Message: {exc.Message}");
            return new MozartEmptyResponse(new MozartResponseError(exc));
        }
        catch (Exception exc)
        {
            _log.Warn($"Received Exception in Http call to '{api.ProductInfo?.FriendlyName}'. ExceptionType: {exc.GetType().Name} Message: {exc.Message}");
            return new MozartEmptyResponse(new MozartResponseError(exc));
        }
    }

    /// <summary>
    /// Check if the provided exception describes a timeout of the HTTP call.
    /// </summary>
    /// <param name="cancelExc">The exception to check.</param>
    /// <returns>True if the provided exception describes a timeout.</returns>
    private static bool IsTimeoutException(Exception cancelExc)
    {
        return cancelExc is OperationCanceledException or HttpRequestException;
    }
}
