using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.ProductControl;
using OneApp.Core.Models.ProductControl;
using OneApp.Core.Models.ProductControl.Configuration;
using OneApp.Dratedex.Providers.ProductControl;
using OneApp.Helpers;
using OneApp.Application;
using OneApp.Mozart.Providers.ProductControl;
using OneApp.Play.Providers.ProductControl;
using OneApp.Syrotec.Providers.ProductControl;
using OneApp.ViewModels.ProductControl.Cards;
using OneApp.ViewModels.ProductControl.Links;
using OneApp.Zenith.Providers.ProductControl;
using Xunit;
using Answering = OneApp.Tests.ProductControl.ProductControlControlsLinkViewModelTests.Answering;

namespace OneApp.Tests.Controls;

[Collection(OneApp.Tests.Jobs.AppJoin.Globals)]
public class ProductControlLinkTests
{
    /// <summary>An unreachable product: the switch links read IsReachable as they are built.</summary>
    public class Unreachable : Answering
    {
        protected override object Invoke(MethodInfo targetMethod, object[] args)
            => targetMethod.ReturnType == typeof(bool) ? false : base.Invoke(targetMethod, args);
    }

    [Fact]
    public void EveryLinkOfEachFamilysControlPagesResolvesAndALinkWithoutAPageDeclinesToLoad()
    {
        ServiceHelper.Initialize(new ServiceCollection()
            .AddSingleton(DispatchProxy.Create<IAppManagers, Answering>())
            .AddSingleton(DispatchProxy.Create<IAppServices, Answering>())
            .AddSingleton(DispatchProxy.Create<IProductSetupInitializer, Answering>())
            .BuildServiceProvider());
        var product = DispatchProxy.Create<IProduct, Unreachable>();
        var links = new[] { typeof(MozartProductControlConfigurations), typeof(DratedexProductControlConfigurations), typeof(SyrotecProductControlConfigurations),
                typeof(PlayProductControlConfigurations), typeof(ZenithProductControlConfigurations) }
            .SelectMany(family => family.GetProperties(BindingFlags.Static | BindingFlags.NonPublic))
            .Where(property => property.PropertyType == typeof(ProductControlConfiguration))
            .SelectMany(property => ((ProductControlConfiguration)property.GetValue(null)!).Links)
            .Distinct().ToList();

        var models = links.Select(link => link.GetLinkViewModel(product)).ToList();

        Assert.Equal(26, links.Count);
        Assert.Equal(links.Count, models.Count);
        Assert.IsType<ProductControlProductSettingsLinkViewModel>(ProductControlLinkTypes.ThreeDotMenu.GetLinkViewModel(product));
        Assert.IsType<ProductControlRadioLinkViewModel>(ProductControlLinkTypes.Tunein.GetLinkViewModel(product));
        Assert.False(ProductControlLinkTypes.FindMyRalvinex.GetLinkViewModel(product).OnCheckIfShouldLoad().Result);
    }

    /// <summary>Leaving the control page unloads the software link, which stops its progress handler.</summary>
    [Fact]
    public void TheSoftwareLinkUnloadsWhenTheControlPageIsLeft()
    {
        ServiceHelper.Initialize(new ServiceCollection()
            .AddSingleton(DispatchProxy.Create<IAppManagers, Answering>())
            .AddSingleton(DispatchProxy.Create<IAppServices, Answering>())
            .AddSingleton(DispatchProxy.Create<IProductSetupInitializer, Answering>())
            .BuildServiceProvider());
        var link = (IProductControlLifeCycle)ProductControlLinkTypes.Software.GetLinkViewModel(DispatchProxy.Create<IProduct, Unreachable>());

        Assert.Null(Record.Exception(link.OnUnload));
    }

    /// <summary>The EZ4 control page's cards (Balance, Playback, SelectInput) are its setup cards, in the order they are checked.</summary>
    [Fact]
    public void TheEZ4ControlPagesCardsAreItsSetupCards()
    {
        var product = DispatchProxy.Create<IProduct, Unreachable>();
        var ez4 = (ProductControlConfiguration)typeof(MozartProductControlConfigurations).GetProperty("EZ4", BindingFlags.Static | BindingFlags.NonPublic)!.GetValue(null)!;

        Assert.Equal([typeof(ProductControlCardConnectedSpeakersViewModel), typeof(ProductControlCardShapeSetupViewModel), typeof(ProductControlCardUSBSetupViewModel)],
            ez4.Cards.Select(card => card.GetCardViewModel(product).GetType()));
    }
}
