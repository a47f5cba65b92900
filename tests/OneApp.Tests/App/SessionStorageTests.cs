using System.Text.Json;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Enums;
using OneApp.Services;
using Xunit;

namespace OneApp.Tests.App;

public class SessionStorageTests
{
    [Fact]
    public void RecentSearchesAreKeptNewestFirstWithoutRepeatsUpToTwentyAndOutliveTheSession()
    {
        var storage = new PreferenceStorage();
        var session = new SessionStorage(storage);

        for (var i = 1; i <= 21; i++)
        {
            session.AddRecentSearch($"query {i}", SearchType.Music);
        }
        session.AddRecentSearch("query 5", SearchType.Music);

        var searches = new SessionStorage(storage).GetRecentSearches(SearchType.Music).ToList();
        Assert.Equal(20, searches.Count);
        Assert.Equal(new[] { "query 5", "query 21", "query 20" }, searches.Take(3));
        Assert.DoesNotContain("query 1", searches);
        Assert.Single(searches, s => s == "query 5");
        Assert.Null(new SessionStorage(storage).GetRecentSearches(SearchType.Station));
    }

    /// <summary>
    /// Preferences kept as JSON text, as a device's preference store keeps them.
    /// </summary>
    private class PreferenceStorage : IStorageService
    {
        private readonly Dictionary<string, string> _preferences = new();

        public void SavePreference<T>(string key, T value) => _preferences[key] = JsonSerializer.Serialize(value);

        public T LoadPreference<T>(string key, T defaultValue = default) =>
            _preferences.TryGetValue(key, out var json) ? JsonSerializer.Deserialize<T>(json) : defaultValue;

        public bool DeletePreference(string key) => _preferences.Remove(key);

        public void SaveInFile<T>(string fileName, T value) => throw new NotSupportedException();

        public T LoadFromFile<T>(string fileName) where T : class => throw new NotSupportedException();

        public bool DeleteFile(string fileName) => throw new NotSupportedException();

        public T LoadAndDeserializePreference<T>(string key, T defaultValue = default) => throw new NotSupportedException();

        public void SerializeAndSavePreference<T>(string key, T value) => throw new NotSupportedException();
    }
}
