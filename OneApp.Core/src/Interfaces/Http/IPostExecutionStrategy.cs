/*
 * Hooks that run once an HTTP response has arrived: logging it with the request and elapsed time,
 * validating it, and handling non-success status codes and deserialization failures.
 */
using OneApp.Core.Models.Http;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Http;

public interface IPostExecutionStrategy
{
    /// <summary>
    /// Tells whether exceptions raised while handling the response should be rethrown.
    /// </summary>
    bool ShouldRethrowHandleResponseExceptions { get; }
    void LogResponse(Request request, HttpResponseMessage response, TimeSpan duration);
    Task ValidateResponseAsync(HttpResponseMessage response);
    Task HandleNonSuccessStatusCodeRetrievedAsync(HttpResponseMessage response);
    Task HandleDeserializationExceptionAsync(Exception ex, HttpResponseMessage response);
}
