/*
 * Builds Polly retry policies for calls that return a BnrResponse. Both GetDefault variants never
 * retry. GetHttpRetryingPolicy retries on retryable BnrExceptions, on WebExceptions whose status
 * is not Success and, when asked, on unsuccessful responses. Its delays come from one of two
 * lazily yielded sequences, and the length of that sequence sets the number of retries. Each retry
 * is logged against the product.
 */
using System;
using System.Collections.Generic;
using System.Net;
using OneApp.Dratedex.Api.Core;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using Polly;
using Polly.Retry;

namespace OneApp.Dratedex;

public static class BnrPolicyFactory
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger($"{nameof(BnrPolicyFactory)}");

    /// <summary>
    /// The handle predicate is always false and the retry count is zero, so the action runs once
    /// and its exceptions pass through unchanged; callers get a policy of the expected type that
    /// adds nothing.
    /// </summary>
    public static AsyncRetryPolicy GetDefault() => Policy.Handle<OutOfMemoryException>(r => false).RetryAsync(0);

    public static AsyncRetryPolicy<BnrResponse<T>> GetDefault<T>() where T : IBnrObject => Policy.HandleResult<BnrResponse<T>>(r =>false).RetryAsync(0);

    public static AsyncRetryPolicy<BnrResponse<T>> GetHttpRetryingPolicy<T>(ProductInfo product, int initialTimespanInMs = 100, int repeated = 3, 
        int timespanIncreaseInMs = 200, bool retryOnBnrResponseErrors = false, bool exponentialBackoff = false) where T : IBnrObject
    {
        // With retryOnBnrResponseErrors false, a failed response is returned as it is. Exceptions
        // that match none of the three conditions are not retried and reach the caller.
        return Policy.HandleResult<BnrResponse<T>>(resp => !resp.IsSuccessful && retryOnBnrResponseErrors)
                     .Or<BnrException>(bnr => bnr.RequestCanBeRetried())
                     .Or<WebException>(webExc => webExc.Status != WebExceptionStatus.Success)
                     .WaitAndRetryAsync(exponentialBackoff
                                            ? ExponentialWaitSequence(initialTimespanInMs, repeated)
                                            : IncrementingWaitSequence(initialTimespanInMs, repeated,timespanIncreaseInMs),
                                        (delegateResult, ts) => LogRetry(product, delegateResult, ts));
    }

    private static void LogRetry<T>(ProductInfo product, DelegateResult<BnrResponse<T>> delegateResult, TimeSpan retrySleep)
        where T : IBnrObject
    {
        // A retry is caused either by an exception or by a handled result, so only one of the two
        // is logged. A null product logs as "?".
        if (delegateResult.Exception != null)
        {
            _logger.Info($"Retrying against {product?.LogName ?? "?"} with sleep ({retrySleep.TotalMilliseconds:0.#}ms). Exception message={delegateResult.Exception.Message}");
        }
        else
        {
            _logger.Info($"Retrying against {product?.LogName ?? "?"} with sleep ({retrySleep.TotalMilliseconds:0.#}ms). Execute result was={delegateResult.Result?.Error?.ToLogString()}");
        }
    }

    /// <summary>
    /// Delays grow linearly. The defaults give 100, 300 and 500 ms. If repeated is zero or
    /// negative, nothing is yielded, so there are no retries.
    /// </summary>
    /// <summary>
    /// Delays double from the initial one: 100, 200, 400 ms for an initial 100 ms.
    /// </summary>
    private static IEnumerable<TimeSpan> ExponentialWaitSequence(int initialTimespanInMs, int repeated)
    {
        for (var i = 0; i < repeated; i++)
        {
            // Math.Pow makes the value a double, so for an initial 100 ms the fourth delay (i = 3)
            // is 800 ms.
            yield return TimeSpan.FromMilliseconds(initialTimespanInMs * Math.Pow(2, i));
        }
    }

    private static IEnumerable<TimeSpan> IncrementingWaitSequence(int initialTimespanInMs = 100, int repeated = 3, int timespanIncreaseInMs = 200)
    {
        for (var i = 0; i < repeated; i++)
        {
            yield return TimeSpan.FromMilliseconds(initialTimespanInMs + (i * timespanIncreaseInMs));
        }
    }
}
