using System.Text.Json;
using OneApp.Core.Interfaces.Storage;
using OneApp.Managers.Data.Cache;
using Xunit;

namespace OneApp.Tests.Services;

public class CachedCollectionTests
{
    [Fact]
    public void ARemovedItemIsGoneFromTheStoredCollectionToo()
    {
        var files = new FileStore();
        var cache = new CachedCollection<string, List<string>>(files, "servers");
        cache.Set(["kitchen", "office", "kitchen"]);

        cache.Remove("kitchen");

        Assert.Equal(["office"], cache.Get());
        Assert.Equal(["office"], new CachedCollection<string, List<string>>(files, "servers").Get());
    }

    private class FileStore : IStorageService
    {
        private readonly Dictionary<string, string> _files = new();

        public void SaveInFile<T>(string fileName, T value) => _files[fileName] = JsonSerializer.Serialize(value);

        public T LoadFromFile<T>(string fileName) where T : class =>
            _files.TryGetValue(fileName, out var json) ? JsonSerializer.Deserialize<T>(json) : null;

        public bool DeleteFile(string fileName) => _files.Remove(fileName);

        public void SavePreference<T>(string key, T value) => throw new NotSupportedException();

        public T LoadPreference<T>(string key, T defaultValue = default) => throw new NotSupportedException();

        public bool DeletePreference(string key) => throw new NotSupportedException();

        public T LoadAndDeserializePreference<T>(string key, T defaultValue = default) => throw new NotSupportedException();

        public void SerializeAndSavePreference<T>(string key, T value) => throw new NotSupportedException();
    }
}
