/*
 * A post-execution strategy that rejects any non-success response and passes the response's ETag
 * tag to the supplied callback.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Models.Http.ExecutionStrategies;

namespace OneApp.Sources.Tidal.Api;

internal class TidalPostRequestExecutionStrategy(Action<string> saveEtag) : PostExecutionStrategyBase, IPostExecutionStrategy
{
    private readonly Action<string> _saveEtag = saveEtag;
    
    public override bool ShouldRethrowHandleResponseExceptions => true;

    public override Task HandleDeserializationExceptionAsync(Exception ex, HttpResponseMessage response) 
        => Task.CompletedTask;

    public override Task HandleNonSuccessStatusCodeRetrievedAsync(HttpResponseMessage response) 
        => Task.CompletedTask;

    public override Task ValidateResponseAsync(HttpResponseMessage response)
    {
        // Throws HttpRequestException on a non-2xx status before the ETag is read, so a failed
        // response never reaches the callback.
        response.EnsureSuccessStatusCode();

        if (response.Headers?.ETag?.Tag != null)
        {
            _saveEtag(response.Headers.ETag.Tag);
        }

        return Task.CompletedTask;
    }
}
