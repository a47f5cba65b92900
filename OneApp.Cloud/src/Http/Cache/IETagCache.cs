/*
 * Cache keyed by string that stores data with an optional ETag, which can be read apart from the
 * data.
 */
namespace OneApp.Cloud.Http.Cache
{
    public interface IETagCache
    {
        void Add<T>(string key, T data, string eTag = null) where T : class;
        string GetETag(string key);
        void Delete(string key);
        T Get<T>(string key) where T : class;
    }
}
