using OneApp.Application.Interfaces;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup.SetupCategories;
using OneApp.Application.Providers.ProductSetup.Tasks.Sound;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product.RoomCompensation;
using OneApp.Core.Models.Product.Sound;
using OneApp.Dratedex.Models;
using System.Reactive.Linq;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Tests.Jobs;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Dratedex.Api;
using OneApp.Dratedex.Managers.Sound;
using System.Net.Http;
using System.Text.Json;
using Xunit;

namespace OneApp.Tests.Dratedex;

/// <summary>
/// On a Dratedex product (its stand-in on 127.0.0.19): bass, treble and loudness set by the app are
/// kept and read back within the product's ranges; the product's room compensation is turned off; a new one
/// is measured (the product raises its states on the notification stream) and made the active one, also for a
/// product in setup, which no connection in use has opened the stream for; a speaker whose type supports it is
/// offered room compensation in its sound settings, whose row starts the settings' room compensation flow.
/// </summary>
[Collection(AppJoin.Globals)]
public class DratedexSoundJobTests
{
    [Fact]
    public async Task AdjustmentsAreKeptAndRoomCompensationTurnedOff()
    {
        using var app = new AppJoin();
        using var device = new DratedexStandIn("127.0.0.19", "21000019");
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        await app.Get<IAccountManager>().PrepareInitialDataAsync();
        await app.Get<IProductDiscoveryManager>().StartOrRestartDiscoveryAsync();
        var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreateProduct(device.Info));

        await product.Sound.SetBassAsync(3);
        await product.Sound.SetTrebleAsync(-2);
        await product.Sound.SetLoudnessAsync(false);
        var sound = await product.Sound.GetSoundAdjustmentsAsync();
        Assert.Equal((3, -2, false), (sound.Bass.Current, sound.Treble.Current, sound.Loudness));
        Assert.Equal((-6, 6), (sound.Bass.Min, sound.Bass.Max));

        Assert.True(await product.RoomCompensation.IsRoomCompensationEnabledAsync());
        Assert.True(await product.RoomCompensation.SetRoomCompensationEnabledAsync(false));
        Assert.False(await product.RoomCompensation.IsRoomCompensationEnabledAsync());
    }

    [Fact]
    public async Task ARoomCompensationIsMeasuredAndMadeActive()
    {
        using var app = new AppJoin();
        using var device = new DratedexStandIn("127.0.0.18", "21000018");
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        await app.Get<IAccountManager>().PrepareInitialDataAsync();
        // As the setup flow holds it: created, with no connection in use (so no notification stream yet).
        using var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreateProduct(device.Info, dontCache: true));

        Assert.Equal(RoomCompensationProcessState.VisualizeEndResult, await product.RoomCompensation.RunRoomCompensationAsync(CancellationToken.None));
        Assert.True(device.Printed("\"stateInfo\":{\"state\":\"complete\"}"));
        Assert.True(await product.RoomCompensation.IsRoomCompensationEnabledAsync());
    }

    [Fact]
    public async Task ASpeakerWhoseTypeSupportsItIsOfferedRoomCompensationFromItsSettings()
    {
        using var app = new AppJoin();
        using var device = new DratedexStandIn("127.0.0.12", "21000012", "--type", "1812", "--product-type", "TelveRoA9Mk3");
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        await app.Get<IAccountManager>().PrepareInitialDataAsync();
        using var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreateProduct(device.Info, dontCache: true));

        // The sound settings page's condition for its room compensation row, and what the row starts.
        Assert.True(product.ProductType.Capabilities.SetupCapabilities.SupportsRoomCompensation is RoomCompensationType.FullSetup or RoomCompensationType.IndividualSpeaker);
        var setup = new SetupParameters(SetupStartType.OnlySoftwareUpdate)
        {
            ProductSetup = new ProductSetup(product.ProductType.DisplayName, SetupCategory.DynamicEq, null, product.ProductType),
            SetupCategory = SetupCategory.DynamicEq, ProductInfo = product.ProductInfo, Product = product
        };
        Assert.IsType<SettingsRoomCompensationSetupFlowDefinition>(setup.ProductSetupFlowDefinition);
        var context = new SetupExecutionContext(ProductSetupPhaseTypes.RoomCompensation);
        await app.Get<DetermineRoomCompensationTask>().ExecuteAsync(setup, context);
        Assert.False(context.SkipCurrentPhase);
    }

    // Volume settings the product refuses (a default level above the new maximum) are not reported as saved.
    [Fact]
    public async Task VolumeSettingsTheProductRefusesAreNotReportedSaved()
    {
        using var app = new AppJoin();
        using var device = new DratedexStandIn("127.0.0.19", "21000019");
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        await app.Get<IAccountManager>().PrepareInitialDataAsync();
        await app.Get<IProductDiscoveryManager>().StartOrRestartDiscoveryAsync();
        var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreateProduct(device.Info));

        Assert.False(await product.Volume.UpdateVolumeSettingsAsync(new VolumeSettings { MaximumLevel = 60, DefaultLevel = 80 }));
    }

    // A new tone for the active sound mode leaves the mode's frequency tilt and balance as they are.
    [Fact]
    public async Task ANewToneKeepsTheSoundModesTiltAndBalance()
    {
        const string ModePath = "/RalvinexZone/Zone/Sound/Mode/2";
        var http = new FakeProductHttp(new()
        {
            ["/RalvinexZone/Zone/Sound/Mode/Active/"] = "{\"active\":2}",
            [ModePath] = "{\"mode\":{\"id\":2,\"friendlyName\":\"Movie\",\"digit\":2,\"frequencyTilt\":3,\"balance\":-2," +
                         "\"_links\":{\"/relation/modify\":{\"href\":\"" + ModePath + "\"}}}}"
        });
        var sound = new DratedexSoundManager(new BnrProtocolApi(new ProductInfo { IpAddress = "127.0.0.1" }, http).ZoneApi, null);

        Assert.Equal((true, "Movie"), await sound.UpdateSelectedSoundModeAsync(new ToneTouchConfiguration(0.5, -0.5, 0.5, true)));

        var mode = JsonDocument.Parse(Assert.Single(http.Requests, r => r.Method == HttpMethod.Put).Body!).RootElement.GetProperty("mode");
        Assert.Equal((3, -2), (mode.GetProperty("frequencyTilt").GetInt32(), mode.GetProperty("balance").GetInt32()));
    }

    // A wired speaker that reports its connector is found by its name and plays its test sound.
    [Fact]
    public async Task AWiredSpeakerReportingItsConnectorPlaysItsTestSound()
    {
        const string SetupPath = "/RalvinexZone/Zone/Sound/SpeakerDigitalPowerlinkSetup/";
        const string SpeakerPath = SetupPath + "speaker/1";
        var http = new FakeProductHttp(new()
        {
            [SetupPath] = "{\"speakerDigitalPowerlinkSetup\":{\"speaker\":[{\"id\":\"1\",\"friendlyName\":\"Left\",\"type\":\"front\"," +
                          "\"connector\":{\"type\":\"powerlink\",\"allocation\":\"left\",\"number\":1}," +
                          "\"_links\":{\"/relation/modify\":{\"href\":\"" + SpeakerPath + "\"}}}]}}",
            [SpeakerPath] = "{}"
        });
        var setup = new DigitalPowerlinkSetup(new BnrProtocolApi(new ProductInfo { IpAddress = "127.0.0.1" }, http).ZoneApi.SoundGroup.SpeakerDigitalPowerlinkSetupResource);

        Assert.True(await setup.StartSpeakerTestAsync("Left"));
        Assert.Equal(SpeakerPath, Assert.Single(http.Requests, r => r.Method == HttpMethod.Put).Path);
    }
}
