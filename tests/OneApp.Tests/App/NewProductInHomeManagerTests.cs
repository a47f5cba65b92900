using System.Reflection;
using System.Text.Json;
using OneApp.Application.Factories;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Storage;
using OneApp.Interfaces;
using OneApp.Managers.Product;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using Xunit;

namespace OneApp.Tests.App;

public class NewProductInHomeManagerTests
{
    /// <summary>
    /// A DE16 nearby that is on no account, a sheet manager that counts the sheets shown, and
    /// default answers (a new stand-in for an interface) for everything else.
    /// </summary>
    public class Home : DispatchProxy
    {
        public static int SheetsShown { get; set; }
        public static IBleProduct Product { get; } = DispatchProxy.Create<IBleProduct, Home>();

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            switch (targetMethod.Name)
            {
                case "get_Serial":
                    return "28000123";
                case "get_OptionalAdvertisedProductType":
                    return ProductTypeFactory.AllProducts.DE16;
                case "get_Rssi":
                    return -50;
                case "get_AllDiscoveredProducts":
                    return new[] { Product };
                case nameof(ISheetManager.DisplayNewProductSheetAsync):
                    SheetsShown++;
                    return Task.CompletedTask;
            }

            return Answer(targetMethod.ReturnType);
        }

        private static object Answer(Type type)
        {
            if (type == typeof(void))
                return null;
            if (type == typeof(Task))
                return Task.CompletedTask;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
                return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type.GetGenericArguments()[0])
                    .Invoke(null, [Answer(type.GetGenericArguments()[0])]);
            if (type.IsValueType)
                return Activator.CreateInstance(type);
            if (type.IsGenericType && type.GetGenericTypeDefinition().Name.StartsWith("IEnumerable")
                || type.IsGenericType && type.GetGenericTypeDefinition().Name.StartsWith("IReadOnlyList"))
                return Array.CreateInstance(type.GetGenericArguments()[0], 0);
            if (type.IsInterface)
                return typeof(DispatchProxy).GetMethods().Single(m => m.Name == nameof(DispatchProxy.Create) && m.GetGenericArguments().Length == 2)
                    .MakeGenericMethod(type, typeof(Home)).Invoke(null, null);
            return null;
        }
    }

    private static NewProductInHomeManager Launch(IStorageService storage) =>
        new(DispatchProxy.Create<IAppManagers, Home>(),
            new Lazy<IStorageService>(storage),
            new Lazy<IAccountManager>(DispatchProxy.Create<IAccountManager, Home>()),
            new Lazy<IBleDiscoveryManager>(DispatchProxy.Create<IBleDiscoveryManager, Home>()),
            new Lazy<IRepository>(DispatchProxy.Create<IRepository, Home>()),
            new Lazy<IProductSetupInitializer>(DispatchProxy.Create<IProductSetupInitializer, Home>()),
            new Lazy<ISheetManager>(DispatchProxy.Create<ISheetManager, Home>()))
        {
            IsActive = true
        };

    [Fact]
    public async Task ANearbyProductIsOfferedOnThreeLaunchesAndNotOnTheFourth()
    {
        var storage = new PreferenceStorage();
        Home.SheetsShown = 0;

        for (var launch = 1; launch <= 4; launch++)
        {
            await Launch(storage).SearchForNewProductsSoonAsync();
            for (var wait = 0; wait < 50 && Home.SheetsShown < Math.Min(launch, 3); wait++)
            {
                await Task.Delay(100);
            }
        }
        await Task.Delay(500);

        Assert.Equal(3, Home.SheetsShown);
    }

    /// <summary>
    /// Preferences kept as JSON text, as a device's preference store keeps them, and kept across
    /// launches.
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

        public T LoadAndDeserializePreference<T>(string key, T defaultValue = default) => LoadPreference(key, defaultValue);

        public void SerializeAndSavePreference<T>(string key, T value) => SavePreference(key, value);
    }
}
