using System;
using System.Net.Http;
using OneApp.Logging;
using OneApp.Sources.Deezer.Models.Exceptions;
using Polly;
using Polly.Retry;

namespace OneApp.Sources.Deezer.Utilities;

/// <summary>
/// Retry policies for the API calls. API errors (HttpDeezerErrorException) are never retried;
/// a transport failure or the quota limit ("too many requests in 5 seconds") is.
/// </summary>
public static class DeezerPolicies
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeezerPolicies));

    /// <summary>
    /// One attempt only.
    /// </summary>
    public static AsyncRetryPolicy DeezerDefaultHttpExceptionPolicy { get; } =
        Policy.Handle<HttpRequestException>(_ => false).RetryAsync(0);

    /// <summary>
    /// Up to three more attempts, waiting 1, 2 and 3 seconds.
    /// </summary>
    public static AsyncRetryPolicy DeezerRetryHttpExceptionPolicy { get; } =
        Policy.Handle<HttpRequestException>()
              .Or<DeezerQuotaExceededException>()
              .WaitAndRetryAsync(3, attempt => TimeSpan.FromSeconds(attempt), LogRetry);

    /// <summary>
    /// A search is typed by the user and answered at once or not at all: one more attempt after
    /// the quota window.
    /// </summary>
    public static AsyncRetryPolicy DeezerSearchHttpExceptionPolicy { get; } =
        Policy.Handle<DeezerQuotaExceededException>()
              .WaitAndRetryAsync(1, _ => TimeSpan.FromSeconds(5), LogRetry);

    private static void LogRetry(Exception exception, TimeSpan wait) =>
        _logger.Debug(() => $"Retrying Deezer call in {wait.TotalSeconds}s after {exception.GetType().Name}: {exception.Message}");
}
