/*
 * Exposes the product curtain endpoints as two calls, one reading the curtain's current status and
 * one sending a requested position, each handed as a lambda to the shared request executor, which
 * runs it against its API client.
 */
using System.Net.WebSockets;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using Polly;
using Polly.Retry;
using System.Net.Http.Headers;

namespace OneApp.Mozart.Api;
#nullable enable
internal class MozartCurtainControlApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartCurtainControlApi(MozartRequestExecutor executor) 
    {
        _executor = executor;
    }

    public Task<MozartResponse<MozartProductCurtainStatus>> GetMozartCurtainStatus()
    {
        return _executor.Execute(api => api.GetProductCurtainPositionAsync());
    }

    public Task<MozartResponse<MozartResult>> PutProductCurtainMove(MozartProductCurtainPosition body)
    {
        // The position body goes to the endpoint as given, and the reply comes back as a
        // MozartResult response.
        return _executor.Execute(api => api.PutProductCurtainPositionAsync(body));
    }
}
#nullable restore
