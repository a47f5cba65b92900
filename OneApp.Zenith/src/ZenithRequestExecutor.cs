/*
 * Runs calls against a product's Zenith REST API and turns every outcome into a response object
 * instead of letting exceptions escape. Each Execute overload points the shared ZenithRestApi at
 * the product's current IP address when ProductInfo is known, then awaits the caller's delegate.
 * It wraps either the result or the caught exception in a response. Timeout-like failures also
 * raise TimeoutHappened so a subscriber can react, for example by reconnecting.
 */
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace OneApp.Zenith;

internal class ZenithRequestExecutor : IHaveTimeoutHappened
{
    private static readonly ILogger _log = LoggerFactory.CreateLogger("ZenithRequestExecutor");
    private readonly ZenithRestApi _zenithRestApi;
    private readonly ProductInfo _productInfo;

    /// <summary>
    /// This constructor fixes the base URL at construction and leaves _productInfo null. Execute
    /// therefore never refreshes the URL, and log lines show an empty product name.
    /// </summary>
    internal ZenithRequestExecutor(DiscoveredProduct product, HttpClient client)
    {
        _zenithRestApi = new ZenithRestApi($"http://{product.IpAddress}", client);
    }

    /// <summary>
    /// This constructor keeps ProductInfo, so each call rebuilds the base URL from its current
    /// IpAddress.
    /// </summary>
    internal ZenithRequestExecutor(ProductInfo productInfo, HttpClient client)
    {
        _productInfo = productInfo;
        _zenithRestApi = new ZenithRestApi($"http://{productInfo?.IpAddress}", client)
        {
            ProductInfo = productInfo
        };
    }

    public event EventHandler TimeoutHappened;

    /// <summary>
    /// Catch order matters. WebException and ApiException are matched first, then the filter routes
    /// cancellations and plain HttpRequestException to the timeout branch, and anything left is
    /// logged as a warning. Only the timeout branch raises TimeoutHappened.
    /// </summary>
    internal async Task<ZenithResponse<T>> Execute<T>(Func<ZenithRestApi, Task<T>> executeFunc)
    {
        try
        {
            var api = _zenithRestApi;
            if (_productInfo != null)
            {
                // Reassigned on every call so an IP change in ProductInfo takes effect without
                // rebuilding the executor. This mutates the single ZenithRestApi that all calls
                // share.
                api.BaseUrl = $"http://{_productInfo.IpAddress}";
            }
            var result = await executeFunc(api).ConfigureAwait(false);
            return new ZenithResponse<T>(result);
        }
        catch (WebException webExc)
        {
            _log.Info($"Received WebException in Http call to '{_productInfo?.FriendlyName}'. Status: {webExc.Status} Message: {webExc.Message}");
            return new ZenithResponse<T>(new ZenithResponseError(webExc));
        }
        catch (ApiException swgExc)
        {
            _log.Info($"Received SwaggerException in Http call to '{_productInfo?.FriendlyName}'. Status: {swgExc.StatusCode} Response: {swgExc.Response} Message: {swgExc.Message}");
            return new ZenithResponse<T>(new ZenithResponseError(swgExc));
        }
        catch (Exception tie) when (IsTimeoutException(tie))
        {
            _log.Info($"Task cancelled in http call to '{_productInfo?.FriendlyName}'. Message: {tie.Message}");
            // Raised before the error response is returned, on whatever thread the failed await
            // resumed on, because ConfigureAwait(false) drops the caller's context.
            TimeoutHappened?.Invoke(this, EventArgs.Empty);
            return new ZenithResponse<T>(new ZenithResponseError(tie));
        }
        catch (Exception e)
        {
            _log.Warn($"Received Exception in Http call to '{_productInfo?.FriendlyName}'. ExceptionType: {e.GetType().Name} Message: {e.Message}");
            return new ZenithResponse<T>(new ZenithResponseError(e));
        }
    }

    /// <summary>
    /// Same flow as the generic overload for calls with no result; success yields a
    /// ZenithEmptyResponse with no error.
    /// </summary>
    internal async Task<ZenithEmptyResponse> Execute(Func<ZenithRestApi, Task> executeFunc)
    {
        try
        {
            var api = _zenithRestApi;
            if (_productInfo != null)
            {
                api.BaseUrl = $"http://{_productInfo.IpAddress}";
            }
            await executeFunc(api).ConfigureAwait(false);
            return new ZenithEmptyResponse();
        }
        catch (WebException webExc)
        {
            _log.Info($"Received WebException in Http call to '{_productInfo?.FriendlyName}'. Status: {webExc.Status} Message: {webExc.Message}");
            return new ZenithEmptyResponse(new ZenithResponseError(webExc));
        }
        catch (ApiException swgExc)
        {
            _log.Info($"Received SwaggerException in Http call to '{_productInfo?.FriendlyName}'. Status: {swgExc.StatusCode} Response: {swgExc.Response} Message: {swgExc.Message}");
            return new ZenithEmptyResponse(new ZenithResponseError(swgExc));
        }
        catch (Exception tie) when (IsTimeoutException(tie))
        {
            _log.Info($"Task cancelled in http call to '{_productInfo?.FriendlyName}'. Message: {tie.Message}");
            TimeoutHappened?.Invoke(this, EventArgs.Empty);
            return new ZenithEmptyResponse(new ZenithResponseError(tie));
        }
        catch (Exception e)
        {
            _log.Warn($"Received Exception in Http call to '{_productInfo?.FriendlyName}'. ExceptionType: {e.GetType().Name} Message: {e.Message}");
            return new ZenithEmptyResponse(new ZenithResponseError(e));
        }
    }

    /// <summary>
    /// OperationCanceledException and its subclasses, such as TaskCanceledException, are treated
    /// as timeouts. Any HttpRequestException counts
    /// as a timeout, including refused connections.
    /// </summary>
    private static bool IsTimeoutException(Exception cancelExc)
    {
        // The exact type check means a subclass of HttpRequestException is not treated as a
        // timeout and falls through to the generic warning branch.
        return cancelExc is OperationCanceledException
               || cancelExc.GetType() == typeof(HttpRequestException);
    }
}
