using System.Reflection;
using OneApp.Application.Factories;
using OneApp.Core.Models.Product;
using OneApp.Managers.Product;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.SharedPortableAudio.Interfaces;
using Xunit;

namespace OneApp.Tests.App;

public class ProductLocatorTests
{
    /// <summary>A DE16 advertising over Bluetooth LE, the only product found that is on no account.</summary>
    public class Nearby : DispatchProxy
    {
        public static IBlePortableAudioProduct Speaker { get; } = DispatchProxy.Create<IBlePortableAudioProduct, Nearby>();

        protected override object Invoke(MethodInfo targetMethod, object[] args) => targetMethod.Name switch
        {
            "get_OptionalAdvertisedProductType" => ProductTypeFactory.AllProducts.DE16,
            "get_FoundProductsNotOnAccount" => new[] { Speaker },
            _ => targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null
        };
    }

    [Fact]
    public async Task TheBluetoothSetupSearchAnswersTheMatchingProductItFinds()
    {
        var locator = new ProductLocator(DispatchProxy.Create<IProductDiscoveryManager, Nearby>());

        var found = await locator.FindBleSetupProductsAsync(new ProductSetup(ProductTypeFactory.AllProducts.DE16, SetupCategory.HeroPortableAudio), TimeSpan.FromSeconds(5));

        Assert.Same(Nearby.Speaker, found);
    }
}
