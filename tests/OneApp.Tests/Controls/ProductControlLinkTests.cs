using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.ProductControl;
using OneApp.Helpers;
using OneApp.Application;
using OneApp.ViewModels.ProductControl.Links;
using OneApp.Zenith.Providers.ProductControl;
using Xunit;
using Answering = OneApp.Tests.ProductControl.ProductControlControlsLinkViewModelTests.Answering;

namespace OneApp.Tests.Controls;

[Collection(OneApp.Tests.Jobs.AppJoin.Globals)]
public class ProductControlLinkTests
{
    [Fact]
    public void EveryLinkOfAZenithControlPageResolvesAndASettingsLinkOpensTheProductSettings()
    {
        ServiceHelper.Initialize(new ServiceCollection()
            .AddSingleton(DispatchProxy.Create<IAppManagers, Answering>())
            .AddSingleton(DispatchProxy.Create<IAppServices, Answering>())
            .AddSingleton(DispatchProxy.Create<IProductSetupInitializer, Answering>())
            .BuildServiceProvider());
        var product = DispatchProxy.Create<IProduct, Answering>();

        var links = ZenithProductControlConfigurations.GetFromProductType(null).Links.Select(link => link.GetLinkViewModel(product));

        Assert.Equal(3, links.Count());
        Assert.IsType<ProductControlProductSettingsLinkViewModel>(ProductControlLinkTypes.Settings.GetLinkViewModel(product));
    }
}
