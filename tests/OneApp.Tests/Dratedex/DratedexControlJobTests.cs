using OneApp.Application.Interfaces;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product.Power;
using OneApp.Core.Models.Product.Sound;
using OneApp.Dratedex.Models;
using OneApp.Helpers;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Tests.Jobs;
using OneApp.ViewModels.ProductControl.Links;
using Xunit;

namespace OneApp.Tests.Dratedex;

/// <summary>
/// On a Dratedex product (its stand-in on 127.0.0.13): the product as the app builds it from the
/// account's list sets the volume, mutes and goes to standby; the product keeps each and the app reads it back.
/// Its control page links to its sound settings.
/// </summary>
[Collection(AppJoin.Globals)]
public class DratedexControlJobTests
{
    [Fact]
    public async Task VolumeMuteAndStandbyReachTheProductAndReadBack()
    {
        using var app = new AppJoin();
        using var device = new DratedexStandIn("127.0.0.13", "21000013");
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        await app.Get<IAccountManager>().PrepareInitialDataAsync();
        await app.Get<IProductDiscoveryManager>().StartOrRestartDiscoveryAsync();
        var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreateProduct(device.Info));

        product.Volume.SetPlayerVolume(45, VolumeAdjustmentOrigin.Request);
        product.Volume.SetPlayerVolumeMuted(true, VolumeAdjustmentOrigin.Request);
        await Task.Delay(1500);
        Assert.Equal(45, await product.Volume.GetPlayerVolumeAsync());
        var volume = (await product.BnrProtocolApi.ZoneApi.SoundGroup.VolumeResource.BuildGetRequest().ExecuteAsync()).Body();
        Assert.True(volume.Speaker.Muted);

        Assert.True(await product.Power.EnterStandbyAsync());
        Assert.Equal(ProductPowerState.Standby, await product.Power.GetPowerStateAsync());
    }

    [Fact]
    public async Task TheSpeakersControlPageLinksToItsSoundSettings()
    {
        using var app = new AppJoin();
        using var device = new DratedexStandIn("127.0.0.13", "21000013");
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        await app.Get<IAccountManager>().PrepareInitialDataAsync();
        var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreateProduct(device.Info));

        var links = product.ProductControlConfigurations.Links.Select(link => link.GetLinkViewModel(product));

        Assert.Single(links.OfType<ProductControlSoundSettingsLinkViewModel>());
    }
}
