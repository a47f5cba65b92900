using System.Reflection;
using System.Text.Json;
using OneApp.Cloud;
using OneApp.Cloud.Models.Base;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Managers.Data.Cache;
using OneApp.Services;
using OneApp.Tests.Helpers;
using Xunit;

namespace OneApp.Tests.App;

public class ProductCacheTests
{
    [Fact]
    public async Task RemovingAProductDeletesItFromTheCloudUnderItsSerialAndReportsTheCloudsAnswer()
    {
        var deleted = new List<string>();
        var failDelete = false;
        var repository = SpeakerFavoriteAssignerTests.Fake.Of<IRepository>((m, a) =>
        {
            if (m.Name == nameof(IRepository.DeleteAccountDeviceAsync))
            {
                deleted.Add((string)a[0]);
                return Task.FromResult(failDelete ? new CloudResponse<bool> { ErrorCode = "500" } : new CloudResponse<bool> { IsSuccess = true });
            }

            return CompletedDefault(m.ReturnType);
        });
        var files = new FileStore();
        var products = new[] { new ProductInfo { Serial = "12345678" }, new ProductInfo(), new ProductInfo { Serial = "87654321" } };
        files.SaveInFile("paireddevicesstoragekey-01", products);
        var cache = new ProductCache(new Lazy<ITinyMessengerHub>(new TinyMessengerHub()), new Lazy<IRepository>(repository),
            new Lazy<IStorageService>(files),
            new Lazy<INetworkService>(SpeakerFavoriteAssignerTests.Fake.Of<INetworkService>((m, _) => CompletedDefault(m.ReturnType))),
            new Lazy<INotificationManager>(SpeakerFavoriteAssignerTests.Fake.Of<INotificationManager>((m, _) => CompletedDefault(m.ReturnType))));

        var stored = cache.Get();

        Assert.True(await cache.RemoveAsync(stored[0]));
        Assert.True(await cache.RemoveAsync(stored[1]));
        failDelete = true;
        Assert.False(await cache.RemoveAsync(stored[2]));

        Assert.Equal(["12345678", "87654321"], deleted);
    }

    [Fact]
    public async Task AddingAProductWhoseLinkedProductWasDeletedStillSyncsTheLinkedProductsAfterIt()
    {
        var added = new List<string>();
        var repository = SpeakerFavoriteAssignerTests.Fake.Of<IRepository>((m, a) =>
        {
            if (m.Name == nameof(IRepository.RemoveLinkedProductAsync))
            {
                return Task.FromResult(true);
            }

            if (m.Name == nameof(IRepository.AddLinkedProductAsync))
            {
                added.Add(((LinkedProductInfo)a[1]).TypeNumber);
                return Task.FromResult<LinkedProductInfo>(null);
            }

            return CompletedDefault(m.ReturnType);
        });
        var cache = new ProductCache(new Lazy<ITinyMessengerHub>(new TinyMessengerHub()), new Lazy<IRepository>(repository),
            new Lazy<IStorageService>(new FileStore()),
            new Lazy<INetworkService>(SpeakerFavoriteAssignerTests.Fake.Of<INetworkService>((m, _) => CompletedDefault(m.ReturnType))),
            new Lazy<INotificationManager>(SpeakerFavoriteAssignerTests.Fake.Of<INotificationManager>((m, _) => CompletedDefault(m.ReturnType))));
        var gone = new LinkedProductInfo { Id = "1", TypeNumber = "1000" };
        gone.SetAsDeleted();
        var product = new ProductInfo { Serial = "12345678", Relation = DeviceRelation.User, LinkedProducts = [gone, new LinkedProductInfo { TypeNumber = "2000" }] };

        await cache.AddAsync(product);

        Assert.Equal(["2000"], added);
        Assert.DoesNotContain(gone, product.LinkedProducts);
    }

    private static object CompletedDefault(Type returnType)
    {
        if (returnType == typeof(Task)) return Task.CompletedTask;
        if (!returnType.IsGenericType || returnType.GetGenericTypeDefinition() != typeof(Task<>)) return null;
        var result = returnType.GetGenericArguments()[0];
        return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(result)
            .Invoke(null, [result.IsValueType ? Activator.CreateInstance(result) : null]);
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
