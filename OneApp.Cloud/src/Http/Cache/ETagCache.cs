using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using OneApp.Core.Interfaces.Storage;

namespace OneApp.Cloud.Http.Cache
{
    /// <summary>
    /// Keeps each cached body as JSON beside its ETag, one file per key, so a copy survives app
    /// restarts and can be read back as any type with the same shape.
    /// </summary>
    public class ETagCache : IETagCache
    {
        private readonly IStorageService _storageService;

        public ETagCache(IStorageService storageService)
        {
            _storageService = storageService;
        }

        public void Add<T>(string key, T data, string eTag = null) where T : class
        {
            _storageService.SaveInFile(FileName(key), new Entry
            {
                ETag = eTag,
                Json = data == null ? null : JsonSerializer.Serialize(data, data.GetType())
            });
        }

        public string GetETag(string key) => Load(key)?.ETag;

        public void Delete(string key) => _storageService.DeleteFile(FileName(key));

        public T Get<T>(string key) where T : class
        {
            string json = Load(key)?.Json;
            return json == null ? null : JsonSerializer.Deserialize<T>(json);
        }

        private Entry Load(string key) => _storageService.LoadFromFile<Entry>(FileName(key));

        /// <summary>
        /// Keys are URLs; the file name is their hash so that any URL gives a valid name.
        /// </summary>
        private static string FileName(string key) =>
            "etag-" + Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(key))).ToLowerInvariant();

        public class Entry
        {
            public string ETag { get; set; }

            public string Json { get; set; }
        }
    }
}
