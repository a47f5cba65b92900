/*
 * Adds per-request credentials to an outgoing HttpRequestMessage: a Bearer Authorization header
 * when a token is set, and an If-None-Match entity tag when an etag is set.
 */
using OneApp.Core.Interfaces.Http;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace OneApp.Sources.Tidal.Utilities;

internal class AddAccessTokenAndEtagPreExecutionStrategy : IPreExecutionStrategy
{
    private readonly string _accessToken;
    private readonly string _etag;

    public AddAccessTokenAndEtagPreExecutionStrategy(string accessToken, string etag = "")
    {
        _accessToken = accessToken;
        _etag = etag;
    }

    public Task FirePreExecutionAsync(HttpRequestMessage requestMessage)
    {
        if (!string.IsNullOrWhiteSpace(_accessToken))
        {
            requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _accessToken);
        }
        // A null, empty or whitespace value skips its header entirely.
        if (!string.IsNullOrWhiteSpace(_etag))
        {
            // EntityTagHeaderValue throws FormatException unless the etag is a quoted string.
            requestMessage.Headers.IfNoneMatch.Add(new EntityTagHeaderValue(_etag));
        }
        // Completes synchronously, because nothing here is awaited.
        return Task.FromResult(0);
    }
}
