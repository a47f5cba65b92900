using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using OneApp.Cloud.Http.Cache;
using OneApp.Core.Interfaces.Http;

namespace OneApp.Cloud.Http.Execution.Strategies;

/// <summary>
/// Conditional GET: sends the ETag stored for the URL as If-None-Match, stores each new body with
/// its ETag, and on 304 Not Modified answers as the behaviour says (null or the stored copy).
/// </summary>
public class ETagCacheStrategy : ICachingStrategy
{
    private readonly IETagCache _eTagCache;
    private readonly NotModifiedBehaviour _notModifiedBehaviour;

    public ETagCacheStrategy(IETagCache eTagCache, NotModifiedBehaviour notModifiedBehaviour)
    {
        _eTagCache = eTagCache;
        _notModifiedBehaviour = notModifiedBehaviour;
    }

    /// <summary>
    /// The cache key of a URL: the whole absolute URL, query included.
    /// </summary>
    public static string GetKeyFromUri(Uri uri) => uri.AbsoluteUri;

    public HttpRequestMessage DecorateRequestMessage(HttpRequestMessage requestMessage)
    {
        string eTag = _eTagCache.GetETag(GetKeyFromUri(requestMessage.RequestUri));
        if (!string.IsNullOrEmpty(eTag))
        {
            requestMessage.Headers.TryAddWithoutValidation("If-None-Match", eTag);
        }

        return requestMessage;
    }

    public async Task<TResponse> HandleReponseContentAsync<TResponse>(HttpResponseMessage response, IHttpConverter converter) where TResponse : class
    {
        string key = GetKeyFromUri(response.RequestMessage.RequestUri);

        if (response.StatusCode == HttpStatusCode.NotModified)
        {
            return _notModifiedBehaviour == NotModifiedBehaviour.ReturnsCachedData ? _eTagCache.Get<TResponse>(key) : null;
        }

        string eTag = response.Headers.ETag?.Tag;

        if (typeof(TResponse) == typeof(Stream))
        {
            // A stream is handed to the caller, who keeps the copy; only its ETag is stored.
            var stream = new MemoryStream();
            await response.Content.CopyToAsync(stream);
            stream.Position = 0;
            StoreOrForget<object>(key, null, eTag);
            return stream as TResponse;
        }

        TResponse data = await converter.DeserializeResponseAsync<TResponse>(response.Content);
        StoreOrForget(key, data, eTag);
        return data;
    }

    private void StoreOrForget<T>(string key, T data, string eTag) where T : class
    {
        // Without an ETag the stored copy could never be revalidated, so it is dropped.
        if (string.IsNullOrEmpty(eTag))
        {
            _eTagCache.Delete(key);
        }
        else
        {
            _eTagCache.Add(key, data, eTag);
        }
    }
}
