using System.Net;
using System.Text;
using System.Text.Json;
using IdentityModel.Client;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Storage;
using OneApp.Managers;
using OneApp.Strings;
using Xunit;

namespace OneApp.Tests.App;

public class AccessTokenStorageTests
{
    private readonly SecureStore _secure = new();
    private readonly PreferenceStore _preferences = new();

    private AccessTokenStorage NewStorage() => new(new Lazy<IStorageService>(_preferences), new Lazy<ISecuredDataProvider>(_secure));

    [Fact]
    public async Task ASignInKeepsTheUserSignedInAtTheNextStart()
    {
        var result = NewStorage().ProcessTokenResponse(await TokenResponseAsync(HttpStatusCode.OK, "{\"access_token\":\"token-1\"}"), "user@example.com");

        Assert.False(result.IsError);
        var nextStart = NewStorage();
        Assert.True(nextStart.IsSignedIn());
        Assert.Equal("token-1", nextStart.AccessToken);
        Assert.Equal("user@example.com", nextStart.CurrentEmail);
    }

    [Fact]
    public async Task ALockedOutAccountIsToldApartFromWrongCredentials()
    {
        var locked = NewStorage().ProcessTokenResponse(
            await TokenResponseAsync(HttpStatusCode.BadRequest, "{\"error\":\"invalid_grant\",\"error_description\":\"Locked Out\"}"), "user@example.com");
        Assert.True(locked.IsLockedOut);
        Assert.True(locked.IsCredentialsError);
        Assert.Equal(FeatureResources.SignInErrorLockedOut, locked.ErrorMessage);

        var wrong = NewStorage().ProcessTokenResponse(
            await TokenResponseAsync(HttpStatusCode.BadRequest, "{\"error\":\"invalid_grant\",\"error_description\":\"invalid_username_or_password\"}"), "user@example.com");
        Assert.False(wrong.IsLockedOut);
        Assert.True(wrong.IsCredentialsError);
        Assert.Equal(FeatureResources.SignInErrorMessage, wrong.ErrorMessage);
        Assert.Empty(_secure.Values);
    }

    private static Task<TokenResponse> TokenResponseAsync(HttpStatusCode status, string json) =>
        ProtocolResponse.FromHttpResponseAsync<TokenResponse>(new HttpResponseMessage(status)
        {
            Content = new StringContent(json, Encoding.UTF8, "application/json"),
        });

    private class SecureStore : ISecuredDataProvider
    {
        public Dictionary<string, string> Values { get; } = new();

        public void Save<T>(string key, T data) => Values[key] = JsonSerializer.Serialize(data);

        public void Delete(string key) => Values.Remove(key);

        public T Load<T>(string key) => Values.TryGetValue(key, out var json) ? JsonSerializer.Deserialize<T>(json) : default;
    }

    private class PreferenceStore : IStorageService
    {
        private readonly Dictionary<string, string> _values = new();

        public void SavePreference<T>(string key, T value) => _values[key] = JsonSerializer.Serialize(value);

        public T LoadPreference<T>(string key, T defaultValue = default) =>
            _values.TryGetValue(key, out var json) ? JsonSerializer.Deserialize<T>(json) : defaultValue;

        public bool DeletePreference(string key) => _values.Remove(key);

        public void SaveInFile<T>(string fileName, T value) => throw new NotSupportedException();

        public T LoadFromFile<T>(string fileName) where T : class => throw new NotSupportedException();

        public bool DeleteFile(string fileName) => throw new NotSupportedException();

        public T LoadAndDeserializePreference<T>(string key, T defaultValue = default) => throw new NotSupportedException();

        public void SerializeAndSavePreference<T>(string key, T value) => throw new NotSupportedException();
    }
}
