using OneApp.Application.Interfaces;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product.RoomCompensation;
using OneApp.Dratedex.Models;
using System.Reactive.Linq;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Dratedex;

/// <summary>
/// Job 22 on a Dratedex product (its stand-in on 127.0.0.19): bass, treble and loudness set by the app are
/// kept and read back within the product's ranges; the product's room compensation is turned off; a new one
/// is measured (the product raises its states on the notification stream) and made the active one, also for a
/// product in setup, which no connection in use has opened the stream for.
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
        var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreatsolleDex(device.Info));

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
        using var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreatsolleDex(device.Info, dontCache: true));

        Assert.Equal(RoomCompensationProcessState.VisualizeEndResult, await product.RoomCompensation.RunRoomCompensationAsync(CancellationToken.None));
        Assert.True(device.Printed("\"stateInfo\":{\"state\":\"complete\"}"));
        Assert.True(await product.RoomCompensation.IsRoomCompensationEnabledAsync());
    }
}
