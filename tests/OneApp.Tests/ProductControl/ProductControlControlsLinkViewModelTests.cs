using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Application;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using OneApp.ViewModels.ProductControl.Links;
using Xunit;

namespace OneApp.Tests.ProductControl;

[Collection(OneApp.Tests.Jobs.AppJoin.Globals)]
public class ProductControlControlsLinkViewModelTests
{
    /// <summary>A product of the given type, app services whose navigation records the calls, silent others.</summary>
    public class Answering : DispatchProxy
    {
        public static List<(string JabberId, bool UseNewPage)> HeadsetControlsOpened { get; } = [];
        public static INavigationService Navigation { get; } = DispatchProxy.Create<INavigationService, Answering>();
        public ProductType ProductType { get; set; }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            switch (targetMethod.Name)
            {
                case "get_ProductType":
                    return ProductType;
                case "get_ProductInfo":
                    return new ProductInfo { JabberId = "speaker@127.0.0.1" };
                case "get_Navigation":
                    return Navigation;
                case nameof(INavigationService.NavigateToCustomiseHeadsetControls):
                    HeadsetControlsOpened.Add(((string)args[0], (bool)args[1]));
                    return null;
                default:
                    return null;
            }
        }
    }

    private static IProduct Product(ProductType type)
    {
        var product = DispatchProxy.Create<IProduct, Answering>();
        ((Answering)(object)product).ProductType = type;
        return product;
    }

    [Fact]
    public void TheControlsLinkOpensTheCustomisablePageForTheDE16AndTheHeadsetPageForOthers()
    {
        ServiceHelper.Initialize(new ServiceCollection()
            .AddSingleton(DispatchProxy.Create<IAppManagers, Answering>())
            .AddSingleton(DispatchProxy.Create<IAppServices, Answering>())
            .AddSingleton(DispatchProxy.Create<IProductSetupInitializer, Answering>())
            .BuildServiceProvider());
        var other = ProductTypeFactory.GetAll().First(t => !t.Equals(ProductTypeFactory.AllProducts.DE16));

        new ProductControlControlsLinkViewModel(Product(ProductTypeFactory.AllProducts.DE16)).Command.Execute(null);
        new ProductControlControlsLinkViewModel(Product(other)).Command.Execute(null);

        Assert.Equal([("speaker@127.0.0.1", true), ("speaker@127.0.0.1", false)], Answering.HeadsetControlsOpened);
    }
}
