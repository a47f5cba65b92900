using System;
using System.Net.Http;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Http;
using OneApp.Logging;

namespace OneApp.Core.Models.Http.ExecutionStrategies;

/// <summary>
/// Post-execution steps that log and otherwise let a response through; subclasses override the
/// steps they need.
/// </summary>
public abstract class PostExecutionStrategyBase : IPostExecutionStrategy
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("PostExecutionStrategy");

    public virtual bool ShouldRethrowHandleResponseExceptions => false;

    public virtual void LogResponse(Request request, HttpResponseMessage response, TimeSpan duration)
    {
        _logger.Debug(() => $"{response.RequestMessage?.Method} {response.RequestMessage?.RequestUri} returned {(int)response.StatusCode} in {duration.TotalMilliseconds:0.#}ms");
    }

    public virtual Task ValidateResponseAsync(HttpResponseMessage response) => Task.CompletedTask;

    public virtual Task HandleNonSuccessStatusCodeRetrievedAsync(HttpResponseMessage response)
    {
        _logger.Warn($"{response.RequestMessage?.Method} {response.RequestMessage?.RequestUri} returned {(int)response.StatusCode}");
        return Task.CompletedTask;
    }

    public virtual Task HandleDeserializationExceptionAsync(Exception ex, HttpResponseMessage response)
    {
        _logger.Warn(ex, $"Could not handle the response of {response.RequestMessage?.RequestUri}");
        return Task.CompletedTask;
    }
}
