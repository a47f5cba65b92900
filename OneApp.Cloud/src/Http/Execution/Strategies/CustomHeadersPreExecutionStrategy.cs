using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Http;

namespace OneApp.Cloud.Http.Execution.Strategies;

/// <summary>
/// Adds the given headers, and nothing else, to a request. Used for uploads to the URLs the cloud
/// hands out, which take their own headers instead of the cloud's bearer token.
/// </summary>
public class CustomHeadersPreExecutionStrategy(List<KeyValuePair<string, string>> headers) : IPreExecutionStrategy
{
    private readonly List<KeyValuePair<string, string>> _headers = headers;

    public Task FirePreExecutionAsync(HttpRequestMessage requestMessage)
    {
        foreach (KeyValuePair<string, string> header in _headers)
        {
            // Content headers (e.g. Content-Type) cannot go on the request itself.
            if (!requestMessage.Headers.TryAddWithoutValidation(header.Key, header.Value))
            {
                requestMessage.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
        }

        return Task.CompletedTask;
    }
}
