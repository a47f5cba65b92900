/*
 * Starts a log upload on the device by packing a session key and description into a
 * MozartLogUploadData body and sending it through the shared request executor.
 */
using System.Net.WebSockets;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using Polly;
using Polly.Retry;
using System.Net.Http.Headers;

namespace OneApp.Mozart.Api;
#nullable enable
internal class MozartLoggingApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartLoggingApi(MozartRequestExecutor executor) 
    {
        _executor = executor;
    }

    /// <summary>
    /// Start Upload
    /// </summary>
    /// <param name="sessionKey">Session Key</param>
    /// <param name="description">Description</param>
    public async Task StartUpload(string sessionKey, string description)
    {
        // The executor's response is awaited and then dropped, so callers get a plain Task with no
        // result; if the awaited task faults, its exception surfaces from StartUpload.
        await _executor.Execute(api => api.PostLoguploadAsync(new MozartLogUploadData()
                                                                {
                                                                    SessionKey = sessionKey,
                                                                    Description = description
                                                                }));
    }
}
#nullable restore
