using System;
using Polly;
using Polly.Retry;

namespace OneApp.Core.Models.Http;

/// <summary>
/// Retry policies shared by the HTTP calls.
/// </summary>
public static class Policies
{
    /// <summary>
    /// One attempt: an exception reaches the caller at once.
    /// </summary>
    public static AsyncRetryPolicy NoRetryPolicy { get; } = Policy.Handle<Exception>().RetryAsync(0);
}
